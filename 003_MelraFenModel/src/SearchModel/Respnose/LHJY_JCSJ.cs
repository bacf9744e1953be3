/*
 * Wraps an array of HDXX items, which XmlElement writes as repeated HDXX children with no wrapper
 * element.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.SearchModel.Respnose
{
    /// <summary>
    /// LHJY_JCSJ
    /// </summary>
    [Serializable]
    public class LHJY_JCSJ
    {
        private HDXX[] _hDXX;
        /// <summary>
        /// HDXX
        /// </summary>
        [XmlElement("HDXX")]
        public HDXX[] HDXX
        {
            get { return _hDXX; }
            set { _hDXX = value; }
        }
    }
}
