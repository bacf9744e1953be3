/*
 * Holds a request serialized under a ROOT element: three string fields plus a DELRYXX array of
 * CancelModel.ROW entries. Every value is carried as text with no checks.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.CancelModel
{
    [Serializable]
    [XmlRootAttribute("ROOT")]
    public class QUERY_LDH_LSB_RETURN_Request
    {
        private string _xNHDJXH;

        public string XNHDJXH
        {
            get { return _xNHDJXH; }
            set { _xNHDJXH = value; }
        }

        private string _jFND;

        public string JFND
        {
            get { return _jFND; }
            set { _jFND = value; }
        }

        private string _zSXM_DM;

        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }

        /// <summary>
        /// With XmlSerializer defaults, this array is written as a DELRYXX element holding one ROW
        /// element per item, and a null array leaves the element out.
        /// </summary>
        private ROW[] _dELRYXX;

        public ROW[] DELRYXX
        {
            get { return _dELRYXX; }
            set { _dELRYXX = value; }
        }
    }
}
