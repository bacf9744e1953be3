/*
 * Maps the ROOT document returned by a personal payment query into a flat array of ROW records,
 * one per ROW element in document order. Each ROW carries the taxpayer identity, the levy item,
 * the period start and end, the payment type, base and amount, and the declaring agency code and
 * name. Every value is a string read unchanged from the XML.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.MoneyModel
{
    [Serializable]
    [XmlRoot("ROOT")]
    public class QUERY_GRJFXX_Respnose_V1_0
    {
        /// <summary>
        /// Repeated ROW elements sit directly under ROOT with no wrapper element, so callers should
        /// allow for a null array when the query returns no rows.
        /// </summary>
        private ROW[] _rOW;
        [XmlElement("ROW")]
        public ROW[] ROW
        {
            get { return _rOW; }
            set { _rOW = value; }
        }
    }
    public class ROW
    {
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        private string _nSRSBH;
        [XmlElement("NSRSBH")]
        public string TaxpayerId
        {
            get { return _nSRSBH; }
            set { _nSRSBH = value; }
        }
        /// <summary>
        /// 纳税人名称
        /// </summary>
        private string _nSRMC;
        [XmlElement("NSRMC")]
        public string TaxpayerName
        {
            get { return _nSRMC; }
            set { _nSRMC = value; }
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
        /// 所属期_起
        /// </summary>
        private string _sSSQ_Q;
        /// <summary>
        /// The period start and end are kept as the text sent, with no date format enforced, so
        /// comparing periods across rows needs parsing first.
        /// </summary>
        [XmlElement("SSSQ_Q")]
        public string TaxPeriodStart
        {
            get { return _sSSQ_Q; }
            set { _sSSQ_Q = value; }
        }
        /// <summary>
        /// 所属期_止
        /// </summary>
        private string _sSSQ_Z;
        [XmlElement("SSSQ_Z")]
        public string TaxPeriodEnd
        {
            get { return _sSSQ_Z; }
            set { _sSSQ_Z = value; }
        }
        /// <summary>
        /// 缴费类型
        /// </summary>
        private string _jFLX;
        [XmlElement("JFLX")]
        public string PaymentType
        {
            get { return _jFLX; }
            set { _jFLX = value; }
        }
        /// <summary>
        /// 缴费基数
        /// </summary>
        private string _jFJS;
        /// <summary>
        /// Base and amount are strings, so totals over several rows need an explicit parse; for
        /// example, "3000.00" and "480.00" parse to 3000 and 480. An empty element gives "", which
        /// fails a plain decimal.Parse.
        /// </summary>
        [XmlElement("JFJS")]
        public string PaymentBase
        {
            get { return _jFJS; }
            set { _jFJS = value; }
        }
        /// <summary>
        /// 缴费金额
        /// </summary>
        private string _jFJE;
        [XmlElement("JFJE")]
        public string PaymentAmount
        {
            get { return _jFJE; }
            set { _jFJE = value; }
        }
        
        private string _sBJBJG_DM;
        [XmlElement("SBJBJG_DM")]
        public string DeclaringAgencyCode
        {
            get { return _sBJBJG_DM; }
            set { _sBJBJG_DM = value; }
        }
        
        private string _sBJBJG_MC;
        [XmlElement("SBJBJG_MC")]
        public string DeclaringAgencyName
        {
            get { return _sBJBJG_MC; }
            set { _sBJBJG_MC = value; }
        }
        
        
    }
}
