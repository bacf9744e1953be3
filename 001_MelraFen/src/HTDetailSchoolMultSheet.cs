/*
 * Declares a detail sheet whose only change from HTDetailMultSheet is the template path it
 * returns, a file under the cellfiles folder of the application directory.
 */
using System;
using System.Windows;
using unvell.ReoGrid;
using unvell.ReoGrid.Actions;
using unvell.ReoGrid.Events;
using System.Windows.Controls;
using MelraFen.Model;
using MelraFen.Common;

namespace MelraFen
{
    public class HTDetailSchoolMultSheet : HTDetailMultSheet
    {
        public override string GetFileName()
        {
            return AppDomain.CurrentDomain.BaseDirectory + @"cellfiles\城乡居民虚拟户医疗社会保险费申报模板.rgf";
        }
    }
}
