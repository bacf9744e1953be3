/*
 * One row of the paged result, holding four strings read by element name. As an array item it
 * appears as a <ROW> element, named after the class.
 */
using System;
namespace MelraFen.Model.PeopleModel
{
    [Serializable]
    public class ROW
    {
        private string _yZPZXH;

        public string YZPZXH
        {
            get { return _yZPZXH; }
            set { _yZPZXH = value; }
        }
        private string _zSXM_DM;

        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }
        private string _zSPM_DM;

        public string ZSPM_DM
        {
            get { return _zSPM_DM; }
            set { _zSPM_DM = value; }
        }
        private string _sBBM;

        public string SBBM
        {
            get { return _sBBM; }
            set { _sBBM = value; }
        }
    }
}
