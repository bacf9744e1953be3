/*
 * Holds the outcome of a contribution-base adjustment. It has three JFJS_JK_* status fields for
 * the interface call, two JFJS_SBF_* fields for the tax bureau side, and a LHJY_HDXX element whose
 * HDXX entries return the processing result, the confirmed values, the effective month and a
 * declaration reason. The class has no XmlRoot, so as a root its element name defaults to the
 * class name unless the caller supplies an override. The XmlElement attributes keep the wire names
 * matching the request, so renaming a property changes nothing on the wire, but changing an
 * attribute string breaks reading.
 */
using System.Xml.Serialization;

namespace MelraFen.Model.FreeModel.Respnose
{
    /// <summary>
    /// 联合缴费——调整核定缴费基数返回实体
    /// </summary>
    public class UPDATE_LHJY_JFJS_Respnose_V1_0
    {
        /// <summary>
        /// 缴费基数接口，返回状态码 0：成功 1：失败 3：部分接收失败
        /// </summary>
        private string _jFJS_JK_CODE;
        /// <summary>
        /// The five status properties have no XmlElement attribute, so XmlSerializer matches them
        /// to elements named exactly JFJS_JK_CODE, JFJS_JK_MESS and so on, and renaming any of them
        /// changes the element it reads. The code is a string, so a success check compares it
        /// against "0" as text, not as a number.
        /// </summary>
        public string JFJS_JK_CODE
        {
            get { return _jFJS_JK_CODE; }
            set { _jFJS_JK_CODE = value; }
        }
        /// <summary>
        /// 缴费基数接口，返回状态信息
        /// </summary>
        private string _jFJS_JK_MESS;
        public string JFJS_JK_MESS
        {
            get { return _jFJS_JK_MESS; }
            set { _jFJS_JK_MESS = value; }
        }
        /// <summary>
        /// 缴费基数接口，返回原因描述
        /// </summary>
        private string _jFJS_JK_REASON;
        public string JFJS_JK_REASON
        {
            get { return _jFJS_JK_REASON; }
            set { _jFJS_JK_REASON = value; }
        }
        /// <summary>
        /// 电子税务局返回状态码
        /// </summary>
        private string _jFJS_SBF_CODE;
        public string JFJS_SBF_CODE
        {
            get { return _jFJS_SBF_CODE; }
            set { _jFJS_SBF_CODE = value; }
        }
        /// <summary>
        /// 电子税务局返回状态信息
        /// </summary>
        private string _jFJS_SBF_MESS;
        public string JFJS_SBF_MESS
        {
            get { return _jFJS_SBF_MESS; }
            set { _jFJS_SBF_MESS = value; }
        }
        /// <summary>
        /// 联合反馈人员核定信息
        /// </summary>
        private HoldingRecordResult _lHJY_HDXX;
        /// <summary>
        /// The property is named HoldingRecords but reads the LHJY_HDXX element. If that element is
        /// missing the property stays null, so callers should check it before reaching Entries.
        /// </summary>
        [XmlElement("LHJY_HDXX")]
        public HoldingRecordResult HoldingRecords
        {
            get { return _lHJY_HDXX; }
            set { _lHJY_HDXX = value; }
        }
    }

    [XmlType("LHJY_HDXX")]
    public class HoldingRecordResult
    {
        /// <summary>
        /// Every HDXX entry of the response, as in the request's array
        /// </summary>
        private HoldingRecordResultEntry[] _hDXX;
        /// <summary>
        /// Each HDXX child becomes one array entry in document order. Entries carry no index or
        /// key, so nothing in these classes links an entry to its request entry except the shared
        /// code fields SBJBJG_DM, SBBM, CBXZ_ID and the item codes.
        /// </summary>
        [XmlElement("HDXX")]
        public HoldingRecordResultEntry[] Entries
        {
            get { return _hDXX; }
            set { _hDXX = value; }
        }
    }

    [XmlType("HDXX")]
    public class HoldingRecordResultEntry
    {
        /// <summary>
        /// 申报经办机关代码
        /// </summary>
        private string _sBJBJG_DM;
        [XmlElement("SBJBJG_DM")]
        public string DeclaringAgencyCode
        {
            get { return _sBJBJG_DM; }
            set { _sBJBJG_DM = value; }
        }
        /// <summary>
        /// 申报编码
        /// </summary>
        private string _sBBM;
        [XmlElement("SBBM")]
        public string DeclarationCode
        {
            get { return _sBBM; }
            set { _sBBM = value; }
        }
        /// <summary>
        /// 参保险种ID
        /// </summary>
        private string _cBXZ_ID;
        [XmlElement("CBXZ_ID")]
        public string InsuranceTypeId
        {
            get { return _cBXZ_ID; }
            set { _cBXZ_ID = value; }
        }
        /// <summary>
        /// 征收项目代码
        /// </summary>
        private string _zSXM_DM;
        [XmlElement("ZSXM_DM")]
        public string TaxItemCode
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }
        /// <summary>
        /// 征收品目代码
        /// </summary>
        private string _zSPM_DM;
        [XmlElement("ZSPM_DM")]
        public string TaxSubItemCode
        {
            get { return _zSPM_DM; }
            set { _zSPM_DM = value; }
        }
        /// <summary>
        /// 征收子目代码
        /// </summary>
        private string _zSZM_DM;
        [XmlElement("ZSZM_DM")]
        public string TaxDetailCode
        {
            get { return _zSZM_DM; }
            set { _zSZM_DM = value; }
        }
        /// <summary>
        /// 限制确认方式
        /// </summary>
        private string _xZQRFS;
        [XmlElement("XZQRFS")]
        public string ConfirmMethod
        {
            get { return _xZQRFS; }
            set { _xZQRFS = value; }
        }
        /// <summary>
        /// 处理结果，
        /// 调用电子税务局办税脚本处理调整请求后，
        /// 取得的调整脚本执行结果字符串填入该标签
        /// </summary>
        private string _cLJG;
        /// <summary>
        /// The result string is stored as received and is never parsed, so any status it holds has
        /// to be read from the text by the caller.
        /// </summary>
        [XmlElement("CLJG")]
        public string ProcessingResult
        {
            get { return _cLJG; }
            set { _cLJG = value; }
        }
        /// <summary>
        /// 缴费基数确认_金额
        /// </summary>
        private string _jFJSQR_JE;
        /// <summary>
        /// Amount and tier come back as strings. An absent element leaves the property null, while
        /// an empty element gives "", so the caller sees null and "" as different cases.
        /// </summary>
        [XmlElement("JFJSQR_JE")]
        public string ConfirmedBase
        {
            get { return _jFJSQR_JE; }
            set { _jFJSQR_JE = value; }
        }
        /// <summary>
        /// 缴费基数确认_档次
        /// </summary>
        private string _jFJSQR_DC;
        [XmlElement("JFJSQR_DC")]
        public string ConfirmedTier
        {
            get { return _jFJSQR_DC; }
            set { _jFJSQR_DC = value; }
        }
        /// <summary>
        /// 生效月份
        /// </summary>
        private string _sXYF;
        /// <summary>
        /// Reads the SXYF element, not the request's XSNY.
        /// </summary>
        [XmlElement("SXYF")]
        public string EffectiveMonth
        {
            get { return _sXYF; }
            set { _sXYF = value; }
        }
        /// <summary>
        /// 申报原因
        /// </summary>
        private string _sBYY;
        /// <summary>
        /// SBYY appears only on the response entry; the request's HDXX has no matching field.
        /// </summary>
        [XmlElement("SBYY")]
        public string DeclarationReason
        {
            get { return _sBYY; }
            set { _sBYY = value; }
        }
    }
}
