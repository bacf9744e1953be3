namespace MelraFen.Model.PersonalModel
{
    /// <summary>
    /// 可测算减免缴费人员明细查询响应实体
    /// </summary>
    public class QUERY_CXJMSBMX_Respnose_V1_0
    {
        
        /// <summary>
        /// This has no XmlElement attribute, so an array deserializes as a wrapper element ROW
        /// holding child elements named CXJM_ROW. It does not come from repeated ROW elements.
        /// </summary>
        public CXJM_ROW[] ROW { get; set; }

    }

    /// <summary>
    /// The amounts, rates and dates in this row are all strings as received. Any comparison, such
    /// as the eight-times payable threshold noted below, must parse them first.
    /// </summary>
    public class CXJM_ROW
    {
        /// <summary>
        /// 纳申申报号
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("NSRSBH")]
        public string NSRSBH { get; set; }
        /// <summary>
        /// 缴费人名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("JFRMC")]
        public string JFRMC { get; set; }

        /// <summary>
        /// 身份证件类型代码（BasisCodeConst.SFZJLX）
        /// </summary>
        public string SFZJLX_DM { get; set; }

        /// <summary>
        /// 身份证件号码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SFZJHM")]
        public string SFZJHM { get; set; }


        /// <summary>
        /// 社保经办机构层级代码（BasisCodeConst.SBJBJGCJ）
        /// </summary>
        public string SBJBJG_DM { get; set; }

        /// <summary>
        /// This is bound to the element SBBM by its property name, since it has no attribute.
        /// </summary>
        public string SBBM { get; set; }

        /// <summary>
        /// 参保险种
        /// </summary>
        public string SBXZ { get; set; }

        /// <summary>
        /// 征收项目代码
        /// </summary>
        public string ZSXM_DM { get; set; }

        /// <summary>
        /// 征收品目代码  添加减免传草稿
        /// </summary>
        public string ZSPM_DM { get; set; }

        /// <summary>
        /// 征收子目代码
        /// </summary>
        public string ZSZM_DM { get; set; }

        /// <summary>
        /// 费款所属期起
        /// </summary>
        public string FKSSQQ { get; set; }

        /// <summary>
        /// 费款所属期止
        /// </summary>
        public string FKSSQZ { get; set; }

        /// <summary>
        /// 缴费基数
        /// </summary>
        public string JFJS { get; set; }

        /// <summary>
        /// 缴费比例
        /// </summary>
        public string JFBL { get; set; }

        /// <summary>
        /// 费率代码 缴费档次
        /// </summary>
        public string JFDC { get; set; }

        /// <summary>
        /// 应缴费额
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("YJFE")]
        public string YJFE { get; set; }

        /// <summary>
        /// 本金金额 需比对减免的条件：8倍应缴费额＜5万元
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("BZJE")]
        public string BZJE { get; set; }


        /// <summary>
        /// 实减免金额
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SJJE")]
        public string SJJE { get; set; }

        /// <summary>
        /// 受理税务机关名称
        /// </summary>
        public string SLSWJGMC { get; set; }

        /// <summary>
        /// 受理人姓名
        /// </summary>
        public string SLRXM { get; set; }

        /// <summary>
        /// 受理日期
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LRRQ")]
        public string LRRQ { get; set; }


    }
}
