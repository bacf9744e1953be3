using System;

namespace MelraFen.Model.PersonalModel
{
    /// <summary>
    /// 测算减免插入预缴费款凭证请求
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("ROOT")]
    public class SBF_CXJM_YJFKPZBC_Request
    {

        /// <summary>
        /// 凭证号
        /// </summary>
        public string PZXH { get; set; }

        /// <summary>
        /// 参保人类型
        /// </summary>
        public string CBRLX { get; set; }

        /// <summary>
        /// 缴费年度
        /// </summary>
        public string JFND { get; set; }

        /// <summary>
        /// 登记序号
        /// </summary>
        public string DJXH { get; set; }

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string NSRSBH { get; set; }

        /// <summary>
        /// 纳税人名称
        /// </summary>
        public string NSRMC { get; set; }

        /// <summary>
        /// 所属时期起
        /// </summary>
        public string SSSQ_Q { get; set; }

        /// <summary>    
        ///  所属时期止
        /// </summary>
        public string SSSQ_Z { get; set; }

        /// <summary>
        /// 身份证件类型代码
        /// </summary>
        public string SFZJLX_DM { get; set; }

        /// <summary>
        /// 身份证件号码
        /// </summary>
        public string SFZJHM { get; set; }

        /// <summary>
        /// 社保经办机构层级代码
        /// </summary>
        public string SBJBJG_DM { get; set; }

        /// <summary>
        /// 社保经办机构名称
        /// </summary>
        public string SBJBJG_MC { get; set; }

        /// <summary>
        /// 社保编号
        /// </summary>
        public string SBBH { get; set; }

        /// <summary>
        /// 主管税务机关代码
        /// </summary>
        public string ZGSWJG_DM { get; set; }

        /// <summary>
        /// 主管税务机关名称
        /// </summary>
        public string ZGSWJG_MC { get; set; }

        /// <summary>
        /// 合计金额
        /// </summary>
        public string FEHJ { get; set; }

        /// <summary>
        /// 经办人
        /// </summary>
        public string JBR { get; set; }

        /// <summary>
        /// 下拉日期
        /// </summary>
        public string XJRQ { get; set; }

        /// <summary>
        /// M60标志
        /// </summary>
        public string M60BZ { get; set; }

        /// <summary>
        /// 参保人员特殊类别代码
        /// </summary>
        public string CBRYTSLB_DM { get; set; }

        /// <summary>
        /// 缴费人征收项目归属社保经办机构层级（参保地）代码
        /// </summary>
        public string SSXZQH_DM { get; set; }

        /// <summary>
        /// 缴费基数性质代码
        /// </summary>
        public string JDXZ_DM { get; set; }

        /// <summary>
        /// 省化/基本权重
        /// </summary>
        public string SQCZ_DM { get; set; }

        /// <summary>
        /// 缴费人类型代码
        /// </summary>
        public string JFRLX_DM { get; set; }

        /// <summary>
        /// 主管税务科室代码
        /// </summary>
        public string ZGSWKS_DM { get; set; }

        /// <summary>
        /// 社保异务系统编码
        /// </summary>
        public string SBYWXTBM { get; set; }

        /// <summary>
        ///  新增类型代码
        /// </summary>
        public string XZLX_DM { get; set; }

        /// <summary>
        /// 投保区代码
        /// </summary>
        public string TCQ_BM { get; set; }

        /// <summary>
        /// 社保号码
        /// </summary>
        public string SBHM { get; set; }

        /// <summary>
        /// 年度
        /// </summary>
        public string ND { get; set; }

        /// <summary>
        /// Each voucher line is written as a PZXXLIST element directly under ROOT, with no wrapper.
        /// If the array is null, no PZXXLIST element is written at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PZXXLIST")]
        public PZXXLIST[] PZXXLIST { get; set; }
    }

    /// <summary>
    /// One line per collection item, identified by its item, category and sub-item codes. YJFE is
    /// kept as a string, so its formatting is sent exactly as it was set.
    /// </summary>
    [Serializable]
    public class PZXXLIST
    {

        /// <summary>
        /// 征收项目代码
        /// </summary>
        public string ZSXM_DM { get; set; }

        /// <summary>
        /// 征收项目名称
        /// </summary>
        public string ZSXM_MC { get; set; }

        /// <summary>
        /// 征收品目代码
        /// </summary>
        public string ZSPM_DM { get; set; }

        /// <summary>
        /// 征收品目名称
        /// </summary>
        public string ZSPM_MC { get; set; }

        /// <summary>
        /// 征收子目代码
        /// </summary>
        public string ZSZM_DM { get; set; }

        /// <summary>
        /// 征收子目名称
        /// </summary>
        public string ZSZM_MC { get; set; }

        /// <summary>
        /// 预计费额
        /// </summary>
        public string YJFE { get; set; }

    }
 }
