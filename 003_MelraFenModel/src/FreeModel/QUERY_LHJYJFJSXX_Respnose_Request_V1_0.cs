/*
 * Holds a response as a ROW array of JFJS_ROW records. Each record is a flat list of string
 * properties, many in _DM/_MC suffix pairs such as ZGSWJG_DM with ZGSWJG_MC and ZSXM_DM with
 * ZSXM_MC. Neither class has serialization attributes, so under XmlSerializer defaults the element
 * names come from the type and property names. Every value is kept as text with no parsing or
 * checks.
 */
namespace MelraFen.Model.FreeModel
{
    /// <summary>
    /// QUERY_LHJYJFJSXX_Respnose_V1_0
    /// </summary>
    public class QUERY_LHJYJFJSXX_Respnose_V1_0
    {
        /// <summary>
        /// With XmlSerializer defaults, this array becomes a ROW wrapper holding one JFJS_ROW
        /// element per item, unlike SDBS_CXJM_LSB_Respnose, whose ROW items sit directly under the
        /// root. It stays null until assigned, so readers check it before looping.
        /// </summary>
        private JFJS_ROW[] _rOW;

        public JFJS_ROW[] ROW
        {
            get { return _rOW; }
            set { _rOW = value; }
        }
    }

    public class JFJS_ROW
    {
        /// <summary>
        /// Each _DM property is stored apart from its _MC partner. Nothing here keeps a code and
        /// its name consistent, so updating one leaves the other as it was.
        /// </summary>
        private string _zGSWJG_DM;

        public string ZGSWJG_DM
        {
            get { return _zGSWJG_DM; }
            set { _zGSWJG_DM = value; }
        }

        private string _zGSWJG_MC;

        public string ZGSWJG_MC
        {
            get { return _zGSWJG_MC; }
            set { _zGSWJG_MC = value; }
        }

        private string _zGSWKS_DM;

        public string ZGSWKS_DM
        {
            get { return _zGSWKS_DM; }
            set { _zGSWKS_DM = value; }
        }

        private string _zGSWKS_MC;

        public string ZGSWKS_MC
        {
            get { return _zGSWKS_MC; }
            set { _zGSWKS_MC = value; }
        }

        private string _jFRSBH;

        public string JFRSBH
        {
            get { return _jFRSBH; }
            set { _jFRSBH = value; }
        }

        private string _sFZJLXMC;

        public string SFZJLXMC
        {
            get { return _sFZJLXMC; }
            set { _sFZJLXMC = value; }
        }

        private string _sFZJHM;

        public string SFZJHM
        {
            get { return _sFZJHM; }
            set { _sFZJHM = value; }
        }

        private string _xM;

        public string XM
        {
            get { return _xM; }
            set { _xM = value; }
        }

        private string _sBJBJG_DM;

        public string SBJBJG_DM
        {
            get { return _sBJBJG_DM; }
            set { _sBJBJG_DM = value; }
        }

        private string _sBJBJG_MC;

        public string SBJBJG_MC
        {
            get { return _sBJBJG_MC; }
            set { _sBJBJG_MC = value; }
        }

        private string _sBBM;

        public string SBBM
        {
            get { return _sBBM; }
            set { _sBBM = value; }
        }

        /// <summary>
        /// ZSXM_DM, ZSPM_DM and ZSZM_DM are separate strings, the same three codes that ZSPMDMBCode
        /// carries. Their combination is not checked against any table here.
        /// </summary>
        private string _zSXM_DM;

        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }

        private string _zSXM_MC;

        public string ZSXM_MC
        {
            get { return _zSXM_MC; }
            set { _zSXM_MC = value; }
        }

        private string _zSPM_DM;

        public string ZSPM_DM
        {
            get { return _zSPM_DM; }
            set { _zSPM_DM = value; }
        }

        private string _zSPM_MC;

        public string ZSPM_MC
        {
            get { return _zSPM_MC; }
            set { _zSPM_MC = value; }
        }

        private string _zSZM_DM;

        public string ZSZM_DM
        {
            get { return _zSZM_DM; }
            set { _zSZM_DM = value; }
        }

        private string _zSZM_MC;

        public string ZSZM_MC
        {
            get { return _zSZM_MC; }
            set { _zSZM_MC = value; }
        }

        /// <summary>
        /// JFJS is a string, so any arithmetic on it needs the caller to parse the text first.
        /// </summary>
        private string _jFJS;

        public string JFJS
        {
            get { return _jFJS; }
            set { _jFJS = value; }
        }

        private string _jFLXDM;

        public string JFLXDM
        {
            get { return _jFLXDM; }
            set { _jFLXDM = value; }
        }

        private string _jFLXMC;

        public string JFLXMC
        {
            get { return _jFLXMC; }
            set { _jFLXMC = value; }
        }

        /// <summary>
        /// YXQQ and YXQZ are separate strings, so nothing here orders them or fixes their format.
        /// </summary>
        private string _yXQQ;

        public string YXQQ
        {
            get { return _yXQQ; }
            set { _yXQQ = value; }
        }

        private string _yXQZ;

        public string YXQZ
        {
            get { return _yXQZ; }
            set { _yXQZ = value; }
        }
    }
}
