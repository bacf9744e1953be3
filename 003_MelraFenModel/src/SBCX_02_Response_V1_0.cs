/*
 * Defines the shape XmlSerializer uses to read or write a ROOT element with seven string child
 * elements, each named after its property. Nothing is parsed or checked: every value, codes and
 * period bounds included, is copied as element text, and an absent element leaves its property
 * null.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model
{
    /// <summary>
    /// 优惠-特殊行业申报信息查询返回
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "ROOT")]
    public class SBCX_02_Response_V1_0
    {
        private string _yZPZXH;
        /// <summary>
        /// 优惠凭证号
        /// </summary>
        public string YZPZXH
        {
            get { return _yZPZXH; }
            set { _yZPZXH = value; }
        }
        private string _nSRSBH;

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string NSRSBH
        {
            get { return _nSRSBH; }
            set { _nSRSBH = value; }
        }
        /// <summary>
        /// The period start and end (this one and SKSSQZ) are separate strings; nothing here
        /// compares them, so their order and format are whatever the sender supplied.
        /// </summary>
        private string _sKSSQQ;
        /// <summary>
        /// 优惠税款所属期起
        /// </summary>
        public string SKSSQQ
        {
            get { return _sKSSQQ; }
            set { _sKSSQQ = value; }
        }
        private string _sKSSQZ;
        /// <summary>
        /// 优惠税款所属期至
        /// </summary>
        public string SKSSQZ
        {
            get { return _sKSSQZ; }
            set { _sKSSQZ = value; }
        }
        private string _bBLX_DM;
        /// <summary>
        /// 报表类型代码
        /// </summary>
        public string BBLX_DM
        {
            get { return _bBLX_DM; }
            set { _bBLX_DM = value; }
        }
        private string _bBLX_MC;

        /// <summary>
        /// 报表类型名称
        /// </summary>
        public string BBLX_MC
        {
            get { return _bBLX_MC; }
            set { _bBLX_MC = value; }
        }
        /// <summary>
        /// RESULT is a single string, so the serializer keeps only its text; any detail structure
        /// inside it stays unparsed for the caller to handle.
        /// </summary>
        private string _rESULT;

        /// <summary>
        /// 明细数据信息
        /// </summary>
        public string RESULT
        {
            get { return _rESULT; }
            set { _rESULT = value; }
        }
    }

   
}
