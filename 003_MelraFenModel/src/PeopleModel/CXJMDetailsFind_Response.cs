using System;

namespace MelraFen.Model.PeopleModel
{
    /// <summary>
    /// 测算减免结果明细 响应
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("CXJM_DCXX")]
    public class PersonCertificateList
    {
        /// <summary>
        /// XmlElement on an array flattens it, so each DCXX element directly under CXJM_DCXX
        /// becomes one row with no wrapping element. If the message has no DCXX elements, DCXX
        /// stays null rather than becoming an empty array, so callers must check for null before
        /// iterating.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DCXX")]
        public CXJM_DCXX_Row[] DCXX { get; set; }
    }

    /// <summary>
    /// 堆成信息
    /// </summary>
    [Serializable]
    public class CXJM_DCXX_Row
    {
        /// <summary>
        /// 堆成ID
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DC_ID")]
        public string CertificateId { get; set; }

        /// <summary>
        /// 申报经办机构层级代码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SBJBJG_DM")]
        public string SBJBJG_DM { get; set; }

        /// <summary>
        /// 征收项目代码
        /// </summary>
        public string ZSXM_DM { get; set; }

        /// <summary>
        /// 征收品目代码
        /// </summary>
        public string ZSPM_DM { get; set; }

        /// <summary>
        /// 征收子目代码
        /// </summary>
        public string ZSZM_DM { get; set; }

        /// <summary>
        /// 年龄（起）
        /// </summary>
        public string NLDQ { get; set; }

        /// <summary>
        /// 年龄(止)
        /// </summary>
        public string NLDZ { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string SEX { get; set; }

        /// <summary>
        /// 应缴额/堆差
        /// </summary>
        public string YJFEDC { get; set; }

        /// <summary>
        /// 堆差金额
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DCJE")]
        public string DCJE { get; set; }

        /// <summary>
        /// 有效期起
        /// </summary>
        public string YXQQ { get; set; }

        /// <summary>
        /// 有效期止
        /// </summary>
        public string YXQZ { get; set; }

        /// <summary>
        /// 堆差选中状态
        /// </summary>
        public bool IsCheck { get; set; }

    }
}
