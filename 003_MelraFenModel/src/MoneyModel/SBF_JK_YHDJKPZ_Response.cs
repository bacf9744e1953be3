/*
 * Model for a ROOT-rooted response that XmlSerializer fills with a DYSJ value and a list of
 * PZXXLIST records, one per repeated <PZXXLIST> element. Each record is a set of string fields
 * read by exact, case-sensitive element name, with no parsing or checks, so missing elements leave
 * nulls.
 */
using System;
using System.Xml.Serialization;
namespace MelraFen.Model.MoneyModel
{
    [Serializable]
    [XmlRoot("ROOT")]
    public class SBF_JK_YHDJKPZ_Response
    {
        private string _dYSJ;

        public string DYSJ
        {
            get { return _dYSJ; }
            set { _dYSJ = value; }
        }
        private PZXXLIST[] _pZXXLIST;

        /// <summary>
        /// XmlElement places the items as direct siblings of DYSJ under ROOT. The class, the
        /// property and the element all share the name PZXXLIST.
        /// </summary>
        [XmlElement("PZXXLIST")]
        public PZXXLIST[] PZXXLIST
        {
            get { return _pZXXLIST; }
            set { _pZXXLIST = value; }
        }
    }
    /// <summary>
    /// [Serializable] covers runtime copies of the private fields. XML mapping goes through the
    /// public properties and does not rely on it.
    /// </summary>
    [Serializable]
    public class PZXXLIST
    {
        private string _sHXYDM;

        public string SHXYDM
        {
            get { return _sHXYDM; }
            set { _sHXYDM = value; }
        }
        private string _nSRSBH;

        public string NSRSBH
        {
            get { return _nSRSBH; }
            set { _nSRSBH = value; }
        }
        private string _nSRMC;

        public string NSRMC
        {
            get { return _nSRMC; }
            set { _nSRMC = value; }
        }
        private string _zSJG_DM;

        public string ZSJG_DM
        {
            get { return _zSJG_DM; }
            set { _zSJG_DM = value; }
        }
        private string _zSJG_MC;

        public string ZSJG_MC
        {
            get { return _zSJG_MC; }
            set { _zSJG_MC = value; }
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
        private string _yZPZXH;

        public string YZPZXH
        {
            get { return _yZPZXH; }
            set { _yZPZXH = value; }
        }
        private string _dZSPHM;

        public string DZSPHM
        {
            get { return _dZSPHM; }
            set { _dZSPHM = value; }
        }
        /// <summary>
        /// Spelled with an underscore, unlike SKSSQQ in JKXXMX, YZPZMX and JKJG1. A &lt;SKSSQQ&gt;
        /// element in this message is ignored and leaves this property null; SKSSQ_Z is matched the
        /// same way.
        /// </summary>
        private string _sKSSQ_Q;

        public string SKSSQ_Q
        {
            get { return _sKSSQ_Q; }
            set { _sKSSQ_Q = value; }
        }
        private string _sKSSQ_Z;

        public string SKSSQ_Z
        {
            get { return _sKSSQ_Z; }
            set { _sKSSQ_Z = value; }
        }
        private string _jKQX;

        public string JKQX
        {
            get { return _jKQX; }
            set { _jKQX = value; }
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
        /// <summary>
        /// Read from &lt;SJFE&gt;, an element distinct from the SJSE field of JKJG1.
        /// </summary>
        private string _sJFE;

        public string SJFE
        {
            get { return _sJFE; }
            set { _sJFE = value; }
        }
        private string _tSXX;

        public string TSXX
        {
            get { return _tSXX; }
            set { _tSXX = value; }
        }
    }
}
