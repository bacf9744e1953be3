/*
 * Defines the XML shape of a data-file reply with two levels: ROOT holds one XNPL_DJXX element,
 * which holds repeated CBXZ elements, each read into a CBXZ object of thirty-four string fields. A
 * reader goes ROOT → XNPL_DJXX → CBXZ array and checks for null at each step, because a missing
 * element leaves its property unset. Values are copied as text with no parsing, so they arrive
 * exactly as the sender wrote them.
 */
using System;
using System.Xml.Serialization;
namespace MelraFen.Model.VirtualModel_DataFile
{
    [Serializable]
    [XmlRoot(ElementName="ROOT")]
    public class QUERY_LDH_XNPLCXJM_DJXX_Respnose_DataFile_V1_0
    {
        /// <summary>
        /// XNPL_DJXX has no attribute, so it maps to a single child element of that name; a reply
        /// without it leaves this property null and the record list unreachable.
        /// </summary>
        private XNPL_DJXX _xNPL_DJXX;

        public XNPL_DJXX XNPL_DJXX
        {
            get { return _xNPL_DJXX; }
            set { _xNPL_DJXX = value; }
        }
    }
    [Serializable]
    public class XNPL_DJXX
    {
        private CBXZ[] _cBXZ;

        /// <summary>
        /// Flattened array: every CBXZ element inside XNPL_DJXX becomes one CBXZ object, in
        /// document order. The property, its element and its item class all share the name CBXZ,
        /// which C# allows because a property may share its type's name.
        /// </summary>
        [XmlElement("CBXZ")]
        public CBXZ[] CBXZ
        {
            get { return _cBXZ; }
            set { _cBXZ = value; }
        }
    
    }
    /// <summary>
    /// One registration record. Pairs such as SBJBJG_DM/SBJBJG_MC and ZSXM_DM/ZSXM_MC follow the
    /// _DM/_MC pattern that other models in this document annotate as code and name. Each half is
    /// stored separately, and nothing keeps a pair consistent.
    /// </summary>
    public class CBXZ
    {
        private string _dJXH;

        public string DJXH
        {
            get { return _dJXH; }
            set { _dJXH = value; }
        }
        private string _xM;

        public string XM
        {
            get { return _xM; }
            set { _xM = value; }
        }
        private string _sFZJLX;

        public string SFZJLX
        {
            get { return _sFZJLX; }
            set { _sFZJLX = value; }
        }
        private string _sFZJHM;

        public string SFZJHM
        {
            get { return _sFZJHM; }
            set { _sFZJHM = value; }
        }
        private string _gJ_DM;

        public string GJ_DM
        {
            get { return _gJ_DM; }
            set { _gJ_DM = value; }
        }
        private string _cSRQ;

        public string CSRQ
        {
            get { return _cSRQ; }
            set { _cSRQ = value; }
        }
        /// <summary>
        /// XmlSerializer maps only the public property, so the field's spelling (_XSEBZ, unlike its
        /// neighbours' camel-style names) has no effect on the element name XSEBZ.
        /// </summary>
        private string _XSEBZ;

        public string XSEBZ
        {
            get { return _XSEBZ; }
            set { _XSEBZ = value; }
        }
        private string _sEX;

        public string SEX
        {
            get { return _sEX; }
            set { _sEX = value; }
        }
        private string _jFRSBH;

        public string JFRSBH
        {
            get { return _jFRSBH; }
            set { _jFRSBH = value; }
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
        private string _rYBH;

        public string RYBH
        {
            get { return _rYBH; }
            set { _rYBH = value; }
        }
        private string _sBHM;

        public string SBHM
        {
            get { return _sBHM; }
            set { _sBHM = value; }
        }
        private string _sSXZQH_DM;

        public string SSXZQH_DM
        {
            get { return _sSXZQH_DM; }
            set { _sSXZQH_DM = value; }
        }
        private string _sSXZQH_MC;

        public string SSXZQH_MC
        {
            get { return _sSXZQH_MC; }
            set { _sSXZQH_MC = value; }
        }
        private string _sQCZ_DM;

        public string SQCZ_DM
        {
            get { return _sQCZ_DM; }
            set { _sQCZ_DM = value; }
        }
        private string _sQCZ_MC;

        public string SQCZ_MC
        {
            get { return _sQCZ_MC; }
            set { _sQCZ_MC = value; }
        }
        /// <summary>
        /// CBXZ_ID is read from a child element named CBXZ_ID; it does not clash with the CBXZ item
        /// element that contains it.
        /// </summary>
        private string _cBXZ_ID;

        public string CBXZ_ID
        {
            get { return _cBXZ_ID; }
            set { _cBXZ_ID = value; }
        }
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
        /// TCQ_BM and TCQ_MC resemble tcqBm and tcqMc in the special-payment models, but the
        /// element names differ in case and underscores, so the same XML cannot be read into both.
        /// </summary>
        private string _tCQ_BM;

        public string TCQ_BM
        {
            get { return _tCQ_BM; }
            set { _tCQ_BM = value; }
        }
        private string _tCQ_MC;

        public string TCQ_MC
        {
            get { return _tCQ_MC; }
            set { _tCQ_MC = value; }
        }
        private string _jDXZ_DM;

        public string JDXZ_DM
        {
            get { return _jDXZ_DM; }
            set { _jDXZ_DM = value; }
        }
        private string _jDXZ_MC;

        public string JDXZ_MC
        {
            get { return _jDXZ_MC; }
            set { _jDXZ_MC = value; }
        }
        private string _cBRYTSLB_DM;

        public string CBRYTSLB_DM
        {
            get { return _cBRYTSLB_DM; }
            set { _cBRYTSLB_DM = value; }
        }
        private string _cBRYTSLB_MC;

        public string CBRYTSLB_MC
        {
            get { return _cBRYTSLB_MC; }
            set { _cBRYTSLB_MC = value; }
        }
        /// <summary>
        /// KSJFYF and TZJFYF are kept as text, so comparing or ordering them needs parsing first.
        /// </summary>
        private string _kSJFYF;

        public string KSJFYF
        {
            get { return _kSJFYF; }
            set { _kSJFYF = value; }
        }
        private string _tZJFYF;

        public string TZJFYF
        {
            get { return _tZJFYF; }
            set { _tZJFYF = value; }
        }
        /// <summary>
        /// YXBZ is a string, not a bool, so it holds whatever text the sender used, and checking it
        /// means comparing strings.
        /// </summary>
        private string _yXBZ;

        public string YXBZ
        {
            get { return _yXBZ; }
            set { _yXBZ = value; }
        }
        private string _gXSJ;

        public string GXSJ
        {
            get { return _gXSJ; }
            set { _gXSJ = value; }
        }
    }
}
