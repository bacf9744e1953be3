/*
 * Maps a ROOT element holding repeated ROW children to an array of DeclareModel.ROW, each carrying
 * six string fields.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.DeclareModel
{
    /// <summary>
    /// SDBS_CXJM_LSB_Respnose_V1_0
    /// </summary>
    [Serializable]
    [XmlRootAttribute("ROOT")]
    public class SDBS_CXJM_LSB_Respnose
    {
        private ROW[] _rOW;

        /// <summary>
        /// XmlElement makes each array item a direct ROW child of ROOT with no wrapper element.
        /// Readers should check the array for null before looping.
        /// </summary>
        [XmlElement("ROW")]
        public ROW[] ROW
        {
            get { return _rOW; }
            set { _rOW = value; }
        }
    }

    /// <summary>
    /// This ROW lives in DeclareModel and differs from CancelModel.ROW, so a file that imports both
    /// namespaces must qualify the name.
    /// </summary>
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

        private string _cLRQ;

        public string CLRQ
        {
            get { return _cLRQ; }
            set { _cLRQ = value; }
        }
        private string _cLJG;

        public string CLJG
        {
            get { return _cLJG; }
            set { _cLJG = value; }
        }
    }
}
