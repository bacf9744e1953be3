/*
 * Describes one assessment record, HDXX, as it is read from query responses. It holds identifiers,
 * data source and plan attribute, the competent and declaring authorities with codes and names,
 * the declaration code, the covered period, the levy item codes, and base, rate and payable
 * amount, ending with the time the assessment was generated. The class only maps XML elements to
 * string properties and does no checking or arithmetic. Many of its element names, such as SJLY,
 * SBLSH, JFJS and HDSCRQ, reappear in lower case on sbfJfsbbmxDTO.
 */
namespace MelraFen.Model.SearchModel.Respnose
{
    /// <summary>
    /// 核定信息
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType("HDXX")]
    public class HDXX
    {
        /// <summary>
        /// 核定信息唯一标识
        /// </summary>
        private string _hD_ID;

        /// <summary>
        /// HD_ID is a plain string, and nothing here enforces uniqueness, so any deduplication of
        /// records across responses is left to the caller.
        /// </summary>
        [System.Xml.Serialization.XmlElement("HD_ID")]
        public string HD_ID
        {
            get { return _hD_ID; }
            set { _hD_ID = value; }
        }

        /// <summary>
        /// 数据来源
        /// </summary>
        private string _sJLY;

        [System.Xml.Serialization.XmlElement("SJLY")]
        public string SJLY
        {
            get { return _sJLY; }
            set { _sJLY = value; }
        }

        /// <summary>
        /// 计划属性
        /// </summary>
        private string _jHSX;

        [System.Xml.Serialization.XmlElement("JHSX")]
        public string JHSX
        {
            get { return _jHSX; }
            set { _jHSX = value; }
        }

        /// <summary>
        /// 申报流水号
        /// </summary>
        private string _sBLSH;

        /// <summary>
        /// SBLSH is kept as text, so leading zeros in the serial number survive; converting it to a
        /// number would lose them.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SBLSH")]
        public string SBLSH
        {
            get { return _sBLSH; }
            set { _sBLSH = value; }
        }

        /// <summary>
        /// 主管税务机关代码
        /// </summary>
        private string _zGSWJG_DM;

        /// <summary>
        /// Code and name of each authority are read independently, so either can be null while the
        /// other is set.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ZGSWJG_DM")]
        public string ZGSWJG_DM
        {
            get { return _zGSWJG_DM; }
            set { _zGSWJG_DM = value; }
        }

        /// <summary>
        /// 主管税务机关名称
        /// </summary>
        private string _zGSWJG_MC;

        [System.Xml.Serialization.XmlElement("ZGSWJG_MC")]
        public string ZGSWJG_MC
        {
            get { return _zGSWJG_MC; }
            set { _zGSWJG_MC = value; }
        }

        /// <summary>
        /// 申报经办机关代码
        /// </summary>
        private string _sBJBJG_DM;

        [System.Xml.Serialization.XmlElement("SBJBJG_DM")]
        public string SBJBJG_DM
        {
            get { return _sBJBJG_DM; }
            set { _sBJBJG_DM = value; }
        }

        /// <summary>
        /// 申报经办机关名称
        /// </summary>
        private string _sBJBJG_MC;

        [System.Xml.Serialization.XmlElement("SBJBJG_MC")]
        public string SBJBJG_MC
        {
            get { return _sBJBJG_MC; }
            set { _sBJBJG_MC = value; }
        }

        /// <summary>
        /// 申报编码
        /// </summary>
        private string _sBBM;

        [System.Xml.Serialization.XmlElement("SBBM")]
        public string SBBM
        {
            get { return _sBBM; }
            set { _sBBM = value; }
        }

        /// <summary>
        /// 所属期_起
        /// </summary>
        private string _sSSQ_Q;

        /// <summary>
        /// SSSQ_Q and SSSQ_Z bound the period as raw strings, so ordering or range checks on them
        /// need parsing first.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SSSQ_Q")]
        public string SSSQ_Q
        {
            get { return _sSSQ_Q; }
            set { _sSSQ_Q = value; }
        }

        /// <summary>
        /// 所属期_止
        /// </summary>
        private string _sSSQ_Z;

        [System.Xml.Serialization.XmlElement("SSSQ_Z")]
        public string SSSQ_Z
        {
            get { return _sSSQ_Z; }
            set { _sSSQ_Z = value; }
        }

        /// <summary>
        /// 征收项目代码
        /// </summary>
        private string _zSXM_DM;

        /// <summary>
        /// Item, sub-item and detail codes are separate strings, so matching records on the full
        /// levy item means comparing all three.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ZSXM_DM")]
        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }

        /// <summary>
        /// 征收品目代码
        /// </summary>
        private string _zSPM_DM;

        [System.Xml.Serialization.XmlElement("ZSPM_DM")]
        public string ZSPM_DM
        {
            get { return _zSPM_DM; }
            set { _zSPM_DM = value; }
        }

        /// <summary>
        /// 征收子目代码
        /// </summary>
        private string _zSZM_DM;

        [System.Xml.Serialization.XmlElement("ZSZM_DM")]
        public string ZSZM_DM
        {
            get { return _zSZM_DM; }
            set { _zSZM_DM = value; }
        }

        /// <summary>
        /// 缴费基数
        /// </summary>
        private string _jFJS;

        /// <summary>
        /// Base, rate and amount are strings here, unlike the double fields of
        /// sbfJfsbbmxDTO, so any arithmetic needs an explicit parse and an empty or
        /// malformed element only fails at that point.
        /// </summary>
        [System.Xml.Serialization.XmlElement("JFJS")]
        public string JFJS
        {
            get { return _jFJS; }
            set { _jFJS = value; }
        }

        /// <summary>
        /// 缴费比例
        /// </summary>
        private string _jFBL;

        [System.Xml.Serialization.XmlElement("JFBL")]
        public string JFBL
        {
            get { return _jFBL; }
            set { _jFBL = value; }
        }

        /// <summary>
        /// 应缴费额，缴费基数*缴费比例
        /// </summary>
        private string _yJFE;

        /// <summary>
        /// The product is taken as sent and is never recomputed or checked here. A record with JFJS
        /// "5000" and JFBL "0.16" is consistent only if YJFE is "800". A caller that recomputes it
        /// must parse all three strings and choose how to round.
        /// </summary>
        [System.Xml.Serialization.XmlElement("YJFE")]
        public string YJFE
        {
            get { return _yJFE; }
            set { _yJFE = value; }
        }

        /// <summary>
        /// HDSCRQ is the last element mapped, and as a string it keeps whatever date-time format
        /// the response carries.
        /// </summary>
        private string _hDSCRQ;
        /// <summary>
        /// 核定生成时间
        /// </summary>
        [System.Xml.Serialization.XmlElement("HDSCRQ")]
        public string HDSCRQ
        {
            get { return _hDSCRQ; }
            set { _hDSCRQ = value; }
        }
    }
}
