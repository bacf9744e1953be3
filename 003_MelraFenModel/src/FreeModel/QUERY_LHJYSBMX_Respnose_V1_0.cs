/*
 * Holds a response as a ROW array of SBMX_ROW records. Each record is a flat row of string
 * properties that repeats the person fields of JFJS_ROW (JFRSBH, XM, SFZJLXMC, SFZJHM) and adds a
 * period, the JFJS, FL, DC and BQY…FE values, and SLSWJGMC, SLR and SLRQ. Every value, including
 * dates and figures, stays as text, so sorting, summing or comparing needs the caller to parse it
 * first.
 */
namespace MelraFen.Model.FreeModel
{
    /// <summary>
    /// QUERY_LHJYSBMX_Respnose_V1_0
    /// </summary>
    public class QUERY_LHJYSBMX_Respnose_V1_0
    {
        /// <summary>
        /// As in QUERY_LHJYJFJSXX_Respnose_V1_0, XmlSerializer defaults write this array as a ROW
        /// wrapper with one SBMX_ROW element per item. A null array should be checked before
        /// looping.
        /// </summary>
        private SBMX_ROW[] _rOW;

        public SBMX_ROW[] ROW
        {
            get { return _rOW; }
            set { _rOW = value; }
        }
    }

    public class SBMX_ROW
    {
        private string _jFRSBH;

        public string JFRSBH
        {
            get { return _jFRSBH; }
            set { _jFRSBH = value; }
        }

        private string _xM;

        public string XM
        {
            get { return _xM; }
            set { _xM = value; }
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

        /// <summary>
        /// Unlike JFJS_ROW, this row carries no _DM code fields, only name fields such as SBJBJGMC
        /// and ZSXMMC. Matching a row to a code table therefore has to go through those names.
        /// </summary>
        private string _sBJBJGMC;

        public string SBJBJGMC
        {
            get { return _sBJBJGMC; }
            set { _sBJBJGMC = value; }
        }

        private string _rYBH;

        public string RYBH
        {
            get { return _rYBH; }
            set { _rYBH = value; }
        }

        private string _sBXZ;

        public string SBXZ
        {
            get { return _sBXZ; }
            set { _sBXZ = value; }
        }

        private string _zSXMMC;

        public string ZSXMMC
        {
            get { return _zSXMMC; }
            set { _zSXMMC = value; }
        }

        private string _zSPMMC;

        public string ZSPMMC
        {
            get { return _zSPMMC; }
            set { _zSPMMC = value; }
        }

        private string _zSZMMC;

        public string ZSZMMC
        {
            get { return _zSZMMC; }
            set { _zSZMMC = value; }
        }

        /// <summary>
        /// FKSSRQQ and FKSSRQZ are separate strings, and nothing here checks that one comes before
        /// the other.
        /// </summary>
        private string _fKSSRQQ;
        /// <summary>
        /// 费款所属日期起
        /// </summary>
        public string FKSSRQQ
        {
            get { return _fKSSRQQ; }
            set { _fKSSRQQ = value; }
        }

        private string _fKSSRQZ;
        /// <summary>
        /// 费款所属日期止
        /// </summary>
        public string FKSSRQZ
        {
            get { return _fKSSRQZ; }
            set { _fKSSRQZ = value; }
        }

        private string _jFJS;

        public string JFJS
        {
            get { return _jFJS; }
            set { _jFJS = value; }
        }

        private string _fL;

        public string FL
        {
            get { return _fL; }
            set { _fL = value; }
        }

        private string _dC;

        public string DC
        {
            get { return _dC; }
            set { _dC = value; }
        }

        /// <summary>
        /// BQYJFE, BQYSBFE and BQYBTFE are strings, so no relation among them is computed or
        /// checked here. Any total is worked out by the caller after parsing.
        /// </summary>
        private string _bQYJFE;

        public string BQYJFE
        {
            get { return _bQYJFE; }
            set { _bQYJFE = value; }
        }

        private string _bQYSBFE;

        public string BQYSBFE
        {
            get { return _bQYSBFE; }
            set { _bQYSBFE = value; }
        }

        private string _bQYBTFE;

        public string BQYBTFE
        {
            get { return _bQYBTFE; }
            set { _bQYBTFE = value; }
        }

        private string _sLSWJGMC;

        public string SLSWJGMC
        {
            get { return _sLSWJGMC; }
            set { _sLSWJGMC = value; }
        }

        private string _sLR;

        public string SLR
        {
            get { return _sLR; }
            set { _sLR = value; }
        }

        /// <summary>
        /// SLRQ is text as well, so its format is whatever the sender used.
        /// </summary>
        private string _sLRQ;

        public string SLRQ
        {
            get { return _sLRQ; }
            set { _sLRQ = value; }
        }
    }
}
