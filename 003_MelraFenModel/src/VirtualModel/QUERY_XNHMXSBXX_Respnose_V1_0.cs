/*
 * Defines the XML shape of a second row-list reply: ROOT with repeated ROW elements, each read by
 * XmlSerializer into an MX_ROW of twenty-two string fields. It has the same structure as the
 * HZ_ROW reply, so code that reads both walks ROOT.ROW the same way and differs only in the row
 * type and its fields.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.VirtualModel
{
    [Serializable]
    [XmlRoot(ElementName = "ROOT")]
    public class QUERY_XNHMXSBXX_Respnose_V1_0
    {
        private MX_ROW[] _rOW;

        /// <summary>
        /// Each ROW element directly under ROOT becomes one MX_ROW, in document order, with no
        /// wrapper element between them.
        /// </summary>
        [XmlElement("ROW")]
        public MX_ROW[] ROW
        {
            get { return _rOW; }
            set { _rOW = value; }
        }
    }
    /// <summary>
    /// MX_ROW adds eight fields absent from HZ_ROW (SBJBJGMC, RYBH, XM, SFZJLXMC, SFZJHM, JFJS, FL,
    /// JFDC) and lacks HZ_ROW's SBJBJG, DWBH, DBJG and DBR; the other fourteen names are shared.
    /// </summary>
    [Serializable]
    public class MX_ROW
    {
        private string _jFRSBH;

        public string JFRSBH
        {
            get { return _jFRSBH; }
            set { _jFRSBH = value; }
        }
        private string _xNHMC;

        public string XNHMC
        {
            get { return _xNHMC; }
            set { _xNHMC = value; }
        }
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
        private string _xM;

        public string XM
        {
            get { return _xM; }
            set { _xM = value; }
        }
        /// <summary>
        /// SFZJLXMC and SFZJHM are separate strings; nothing here checks one against the other.
        /// </summary>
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
        /// FKSSQQ and FKSSQZ bound a period only by convention; their order is not checked.
        /// </summary>
        private string _fKSSQQ;

        public string FKSSQQ
        {
            get { return _fKSSQQ; }
            set { _fKSSQQ = value; }
        }
        private string _fKSSQZ;

        public string FKSSQZ
        {
            get { return _fKSSQZ; }
            set { _fKSSQZ = value; }
        }
        /// <summary>
        /// JFJS, FL and JFDC are strings like every other field here, so a value such as "100"
        /// arrives as text and must be parsed before use in a calculation.
        /// </summary>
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
        private string _jFDC;

        public string JFDC
        {
            get { return _jFDC; }
            set { _jFDC = value; }
        }
        private string _bQYJFE;

        public string BQYJFE
        {
            get { return _bQYJFE; }
            set { _bQYJFE = value; }
        }
        private string _bZJE;

        public string BZJE
        {
            get { return _bZJE; }
            set { _bZJE = value; }
        }
        private string _sJJE;

        public string SJJE
        {
            get { return _sJJE; }
            set { _sJJE = value; }
        }
        private string _sLSWJG;

        public string SLSWJG
        {
            get { return _sLSWJG; }
            set { _sLSWJG = value; }
        }
        private string _sLR;

        public string SLR
        {
            get { return _sLR; }
            set { _sLR = value; }
        }
        /// <summary>
        /// SLRQ is kept as sent; no date format is enforced on read.
        /// </summary>
        private string _sLRQ;

        public string SLRQ
        {
            get { return _sLRQ; }
            set { _sLRQ = value; }
        }
    }
}
