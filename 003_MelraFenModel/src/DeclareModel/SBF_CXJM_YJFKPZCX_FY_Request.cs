/*
 * Carries a request serialized under a ROOT element. With XmlSerializer defaults, its nine string
 * properties become child elements named after each property, and null ones are left out.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.DeclareModel
{
    /// <summary>
    /// SBF_CXJM_YJFKPZCX_FY_Request
    /// </summary>
    [Serializable]
    [XmlRootAttribute("ROOT")]
    public class SBF_CXJM_YJFKPZCX_FY_Request
    {
        private string _cBRLX;

        public string CBRLX
        {
            get { return _cBRLX; }
            set { _cBRLX = value; }
        }

        private string _sFZJHM;

        public string SFZJHM
        {
            get { return _sFZJHM; }
            set { _sFZJHM = value; }
        }

        /// <summary>
        /// DYRQ_Q and DYRQ_Z use the _Q/_Z suffix pattern of SSSQ_Q and SSSQ_Z in SBBJG. As plain
        /// strings, nothing here keeps one before the other or fixes their format.
        /// </summary>
        private string _dYRQ_Q;

        public string DYRQ_Q
        {
            get { return _dYRQ_Q; }
            set { _dYRQ_Q = value; }
        }

        private string _dYRQ_Z;

        public string DYRQ_Z
        {
            get { return _dYRQ_Z; }
            set { _dYRQ_Z = value; }
        }

        private string _zGSWJG_DM;

        public string ZGSWJG_DM
        {
            get { return _zGSWJG_DM; }
            set { _zGSWJG_DM = value; }
        }

        private string _sBJBJG_DM;

        public string SBJBJG_DM
        {
            get { return _sBJBJG_DM; }
            set { _sBJBJG_DM = value; }
        }

        private string _jBR;

        public string JBR
        {
            get { return _jBR; }
            set { _jBR = value; }
        }

        /// <summary>
        /// DBZCQCBZ is a string, not a bool, so whatever text the caller assigns is sent unchanged.
        /// </summary>
        private string _dBZCQCBZ;

        public string DBZCQCBZ
        {
            get { return _dBZCQCBZ; }
            set { _dBZCQCBZ = value; }
        }

        private string _zH_ID;

        public string ZH_ID
        {
            get { return _zH_ID; }
            set { _zH_ID = value; }
        }
    }
}
