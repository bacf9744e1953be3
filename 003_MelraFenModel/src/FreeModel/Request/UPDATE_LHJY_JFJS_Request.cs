/*
 * Describes the XML body for adjusting assessed contribution bases. XmlSerializer writes a ROOT
 * element holding DJXH and ZGSWJG_DM, then one LHJY_HDXX element that wraps the HDXX entries. Each
 * HDXX entry names one levy item by its agency, declaration code, insured-type id and item codes,
 * and carries the confirmed amount, the tier and the effective month. All values are strings, so
 * the caller formats amounts and months before filling the object.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.FreeModel.Request
{
    /// <summary>
    /// 调整联合反馈人员核定缴费基数
    /// </summary>
    [Serializable]
    [XmlRoot("ROOT")]
    public class UPDATE_LHJY_JFJS_Request
    {
        /// <summary>
        /// 登记序号
        /// 联合反馈人员征收换卡审批节点返回数据清单中的登记序号
        /// </summary>
        private string _dJXH;

        /// <summary>
        /// The XmlElement attributes in this file do not set IsNullable, so a property whose string
        /// is null is left out of the XML entirely.
        /// </summary>
        [XmlElement("DJXH")]
        public string DJXH
        {
            get { return _dJXH; }
            set { _dJXH = value; }
        }

        /// <summary>
        /// 主管税务机关代码
        /// </summary>
        private string _zGSWJG_DM;

        [XmlElement("ZGSWJG_DM")]
        public string ZGSWJG_DM
        {
            get { return _zGSWJG_DM; }
            set { _zGSWJG_DM = value; }
        }
        /// <summary>
        /// 联合反馈人员核定信息
        /// </summary>
        private LHJY_HDXX _lHJY_HDXX;

        /// <summary>
        /// If LHJY_HDXX is null, the wrapper element is dropped and no HDXX entries are sent. An
        /// instance whose HDXX array is null or empty writes an empty LHJY_HDXX element.
        /// </summary>
        [XmlElement("LHJY_HDXX")]
        public LHJY_HDXX LHJY_HDXX
        {
            get { return _lHJY_HDXX; }
            set { _lHJY_HDXX = value; }
        }
    }

    [Serializable]
    [XmlType("LHJY_HDXX")]
    public class LHJY_HDXX
    {
        private HDXX[] _hDXX;
        /// <summary>
        /// XmlElement sits on an array, so the entries are written as repeated HDXX elements
        /// directly inside LHJY_HDXX, with no extra wrapper element. Array order is the order on
        /// the wire.
        /// </summary>
        [XmlElement("HDXX")]
        public HDXX[] HDXX
        {
            get { return _hDXX; }
            set { _hDXX = value; }
        }
    }

    /// <summary>
    /// HoldingRecordResultEntry and the SearchModel HDXX class also use the XML type name HDXX.
    /// XmlSerializer rejects two types with one XML type name and namespace in the same mapping, so
    /// these classes must not be reachable from a single serializer.
    /// </summary>
    [Serializable]
    [XmlType("HDXX")]
    public class HDXX
    {
        /// <summary>
        /// 申报经办机关代码
        /// </summary>
        private string _sBJBJG_DM;
        [XmlElement("SBJBJG_DM")]
        public string SBJBJG_DM
        {
            get { return _sBJBJG_DM; }
            set { _sBJBJG_DM = value; }
        }
        /// <summary>
        /// 申报编码
        /// </summary>
        private string _sBBM;
        [XmlElement("SBBM")]
        public string SBBM
        {
            get { return _sBBM; }
            set { _sBBM = value; }
        }
        /// <summary>
        /// 参保险种ID
        /// </summary>
        private string _cBXZ_ID;
        [XmlElement("CBXZ_ID")]
        public string CBXZ_ID
        {
            get { return _cBXZ_ID; }
            set { _cBXZ_ID = value; }
        }
        /// <summary>
        /// 征收项目代码
        /// </summary>
        private string _zSXM_DM;
        [XmlElement("ZSXM_DM")]
        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }
        /// <summary>
        /// 征收品目代码
        /// </summary>
        private string _zSPM_DM;
        [XmlElement("ZSPM_DM")]
        public string ZSPM_DM
        {
            get { return _zSPM_DM; }
            set { _zSPM_DM = value; }
        }
        /// <summary>
        /// 征收子目代码
        /// </summary>
        private string _zSZM_DM;
        [XmlElement("ZSZM_DM")]
        public string ZSZM_DM
        {
            get { return _zSZM_DM; }
            set { _zSZM_DM = value; }
        }
        /// <summary>
        /// 限制确认方式
        /// </summary>
        private string _xZQRFS;
        [XmlElement("XZQRFS")]
        public string XZQRFS
        {
            get { return _xZQRFS; }
            set { _xZQRFS = value; }
        }
        /// <summary>
        /// 缴费基数确认_金额
        /// </summary>
        private string _jFJSQR_JE;
        /// <summary>
        /// Amount and tier are both sent as strings, so which of the two the service uses
        /// presumably depends on XZQRFS; nothing here stops both from being set.
        /// </summary>
        [XmlElement("JFJSQR_JE")]
        public string JFJSQR_JE
        {
            get { return _jFJSQR_JE; }
            set { _jFJSQR_JE = value; }
        }
        /// <summary>
        /// 缴费基数确认_档次
        /// </summary>
        private string _jFJSQR_DC;
        [XmlElement("JFJSQR_DC")]
        public string JFJSQR_DC
        {
            get { return _jFJSQR_DC; }
            set { _jFJSQR_DC = value; }
        }
        /// <summary>
        /// 生效月份
        /// </summary>
        private string _xSNY;
        /// <summary>
        /// The effective month goes out as XSNY, but HoldingRecordResultEntry reads its effective
        /// month from SXYF, so code that copies between request and response entries must map these
        /// two names by hand.
        /// </summary>
        [XmlElement("XSNY")]
        public string XSNY
        {
            get { return _xSNY; }
            set { _xSNY = value; }
        }

    }
}
