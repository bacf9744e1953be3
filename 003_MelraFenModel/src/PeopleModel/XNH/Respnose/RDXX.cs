using System;

namespace MelraFen.Model.PeopleModel.XNH.Respnose
{
    /// <summary>
    /// XmlRoot names the element ROOT, so this class can be read from the same document shape as
    /// other ROOT replies. The inherited ZRR members are serialized together with the XNH_ fields
    /// declared here.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot("ROOT")]
    public class QUERY_XNH_Respnose_V1_0:LHJY.Respnose.ZRR
    {
        /// <summary>
        /// 备注
        /// </summary>
        public string XNH_BZ { get; set; }

        /// <summary>
        ///                                         数据校验标志
        /// </summary>
        public string XNH_JK_CODE { get; set; }

        /// <summary>
        /// 校验描述信息
        /// </summary>
        public string XNH_JK_MESS { get; set; }

        /// <summary>
        ///用于采集采集处理结果
        /// </summary>
        public string XNH_JK_REASON { get; set; }

        /// <summary>
        /// 识别采集结果： （字典SBF_IDENTIFY_RST)
        /// </summary>
        public string XNH_SBF_CODE { get; set; }

        /// <summary>
        /// This has no XmlElement attribute, so the element name is the property name itself.
        /// Renaming the property would change the XML it reads and writes.
        /// </summary>
        public string XNH_SBF_MESS { get; set; }

        /// <summary>
        /// The property shares its type's name, so the element is XNH_RDXX. If that element is
        /// absent, the property is left null.
        /// </summary>
        public XNH_RDXX XNH_RDXX { get; set; }



    }
    /// <summary>
    /// This is the registration block of the reply. It carries one DJXH, the supervising tax
    /// office, and every insured-person entry found for it.
    /// </summary>
    [Serializable]
    public class XNH_RDXX
    {
        /// <summary>
        /// 登记序号
        /// </summary>
        public string DJXH { get; set; }

        /// <summary>
        /// 总管税务机关代码
        /// </summary>
        public string ZGSWJG_DM { get; set; }

        /// <summary>
        /// 总管税务机关名称
        /// </summary>
        public string ZGSWJG_MC { get; set; }

        /// <summary>
        /// 参保人员信息
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CBXX")]
        public CBXX[] CBXX { get; set; }

    }
    /// <summary>
    /// Every value here is a plain string, so codes keep their leading zeros. For example, '01001'
    /// and '01' stay distinct instead of collapsing to numbers. The code tables in the comments are
    /// for reading only, and nothing here enforces them.
    /// </summary>
    [Serializable]
    public class CBXX
    {
        /// <summary>
        /// 参保人员性质代码表
        ///               '01'	在职人员
        ///	              '01001'	企业职工
        ///	              '01002'	事业单位职工
        ///	              '01003'	渔民
        ///	              '01004'	灵活就业
        ///	              '01009'	其他在职人员
        ///	              '02'	离退休人员
        ///	              '02001'	城镇企业离退休人员
        ///	              '02002'	事业单位离退休人员
        ///	              '02003'	公务员退休人员
        ///	              '02004'	低保金领取对象
        ///	              '02005'	农民退休人员
        ///	              '02006'	渔民退休人员
        ///	              '02007'	特种补贴领取对象
        ///	              '03'	遗属人员
        ///	              '04'	其他人员
        /// </summary>
        public string CBRYXZ { get; set; }

        /// <summary>
        /// 有效标志
        /// </summary>
        public string YXBZ { get; set; }

        /// <summary>
        /// 社保经办机构层级代码
        /// </summary>
        public string SBJBJG_DM { get; set; }

        /// <summary>
        ///社保经办机构层级名称              
        ///	                                        '01'	省级
        ///	                                        '02'	市级
        ///	                                        '03'	县市区级
        ///	                                        '04'	乡镇街道级
        /// </summary>
        public string SBJBJG_MC { get; set; }

        /// <summary>
        /// 社保编码
        /// </summary>
        public string SBBM { get; set; }

        /// <summary>
        /// 行政区划代码
        /// </summary>
        public string XZQH_DM { get; set; }

        /// <summary>
        /// 行政区划名称
        /// </summary>
        public string XZQH_MC { get; set; }

        /// <summary>
        /// 联系人姓名
        /// </summary>
        public string LXRXM { get; set; }

        /// <summary>
        /// 联系电话号码
        /// </summary>
        public string LXDHHM { get; set; }

        /// <summary>
        /// 联系地址
        /// </summary>
        public string LXDZ { get; set; }

        /// <summary>
        /// 单位参保状态代码
        ///										'0'	参保缴费
        ///											'1'	停保缴费
        ///											'1001'	非正常停保
        ///											'1002'	提前退办
        ///											'2'	暂缓缴费
        /// </summary>
        public string DWCBZT_DM { get; set; }

        /// <summary>
        /// 单位参保状态名称
        ///												'0'	参保缴费
        ///												'1'	停保缴费
        ///												'1001'	非正常停保
        ///												'1002'	提前退办
        ///												'2'	暂缓缴费
        /// </summary>
        public string DWCBZT_MC { get; set; }

        /// <summary>
        /// 特殊单位类别代码
        ///		军垦单位	'1'	军垦单位
        ///		临时参保单位	'2'	临时参保单位
        ///						
        ///	用于判断单位类别（军垦单位、临时参保单位），军垦单位禁止办理停保（停保（风险提示：单位信息已登记为军垦单位，非正常单位，正常情况下不允许办理，如确认需要办理，再点击一次！））			
        /// </summary>
        public string TSDWLB_DM { get; set; }

        /// <summary>
        /// 特殊单位类别名称
        ///												'1'	军垦单位
        ///												'2'	临时参保单位
        ///							
        ///	用于判断单位类别（军垦单位、临时参保单位），军垦单位禁止办理停保（停保（风险提示：单位信息已登记为军垦单位，非正常单位，正常情况下不允许办理，如确认需要办理，再点击一次！））
        /// </summary>
        public string TSDWLB_MC { get; set; }

        /// <summary>
        /// 单位登记注册类型代码
        ///				'111'	机关
        ///											'121'	事业单位（全额拨款）
        ///											'141'	中央所属国有企业    所属关系为中央
        ///											'142'	地方所属国有企业    所属关系为地方 
        ///											'149'	其他国有企业
        ///											'152'	股份国有
        ///											'154'	外商投资企业股份有限公司
        ///											'162'	股份合作企业
        ///											'171'	集团企业  
        ///											'172'	联营企业
        ///											'174'	有限责任公司
        ///											'175'	股份有限公司
        ///											'190'	其他企业
        ///											'200'	个体工商户
        ///											'900'	其他
        ///如果为148全民所有制企业，则按登记注册类型代码为141-149对应名称
        /// </summary>
        public string DJZCLX_DM { get; set; }

        /// <summary>
        /// 单位登记注册类型名称
        ///										'111'	机关
        ///											'121'	事业单位
        ///											'141'	中央所属国有企业
        ///											'142'	地方所属国有企业
        ///											'149'	其他国有企业
        ///											'152'	股份国有
        ///											'154'	外商投资企业股份有限公司
        ///											'162'	股份合作企业
        ///											'171'	集团企业
        ///											'172'	联营企业
        ///											'174'	有限责任公司
        ///											'175'	股份有限公司
        ///											'190'	其他企业
        ///											'200'	个体工商户
        ///											'900'	其他
        ///如果为148全民所有制企业，则按登记注册类型代码为141-149对应名称
        /// </summary>
        public string DJZCLX_MC { get; set; }

        /// <summary>
        /// 参保险种
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CBXZ")]
        public CBXZ[] CBXZ { get; set; }

    }

    /// <summary>
    /// The CBXZ elements sit directly under CBXX with no wrapper, one per insured contribution
    /// type. As with the other flattened arrays, a CBXX without them leaves this null.
    /// </summary>
    [Serializable]
    public class CBXZ
    {
        /// <summary>
        /// This repeats the person-nature code of the enclosing CBXX at the contribution-type
        /// level. It is bound by name as a plain element, with no mapping attribute.
        /// </summary>
        public string CBRYXZ { get; set; }
        /// <summary>
        /// 参保险种ID
        /// </summary>
        public string CBXZ_ID { get; set; }

        /// <summary>
        /// 征收项目代码
        /// </summary>
        public string ZSXM_DM { get; set; }

        /// <summary>
        ///征收项目名称
        ///'B0e9901'	机关事业单位基本养老保险
        ///'B0e9902'	机关事业单位基本医疗保险
        ///'B0e9903'	机关事业单位工伤保险
        ///'B0e9904'	机关事业单位失业保险
        ///'B0e9905'	机关事业单位生育保险
        ///'B0e9906'	城乡居民基本养老保险
        ///'B0e9907'	城乡居民基本医疗保险
        ///'B0e9908'	职工基本养老保险
        ///'B0e9909'	职工基本医疗保险
        ///'B0e9910'	职工工伤保险
        ///'B0e9911'	职工失业保险
        ///'B0e9912'	职工生育保险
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
        /// 投保区代码
        /// </summary>
        public string TCQ_BM { get; set; }

        /// <summary>
        /// 投保区名称
        /// </summary>
        public string TCQ_MC { get; set; }

        /// <summary>
        /// 缴费基数性质代码
        ///				'0'	固定缴费基数
        ///											'1'	比例核定缴费基数
        /// </summary>
        public string JDXZ_DM { get; set; }

        /// <summary>
        /// 缴费基数性质名称
        ///				'0'	固定缴费基数
        ///											'1'	比例核定缴费基数
        /// </summary>
        public string JDXZ_MC { get; set; }

        /// <summary>
        /// 省化基本权重
        /// </summary>
        public string SQCZ_DM { get; set; }

        /// <summary>
        /// 省化基本权重
        /// </summary>
        public string SQCZ_MC { get; set; }

        /// <summary>
        /// 单位参保特殊类别代码
        ///		'430'	离休干部	离休干部：A_GRQK-CBRYTSLB =1（前提条件：A_JBXX-CBRYXZ 为参保人员性质 ='02'、A_JBXX-YXBZ为'Y'、A_JBXX-DWCBZT_DM=0）
        ///		'192'	退役运动员，	退役运动员：参保人员性质扩充为'4'的人员，即表A_GRQK里，CBRYTSLB等于'11'或'111'或'192'
        ///		'193'	重病支内健在，	重病人员：A_GRQK-CBRYTSLB =1
        /// </summary>
        public string DWCBTSLB_DM { get; set; }

        /// <summary>
        /// 单位参保特殊类别名称
        ///		'430'	离休干部	离休干部：A_GRQK-CBRYTSLB =1
        ///		'192'	退役运动员，	退役运动员：参保人员性质扩充为'4'的人员，即表A_GRQK里，CBRYTSLB等于'11'或'111'或'192'
        ///		'193'	重病支内健在，	重病人员：A_GRQK-CBRYTSLB =1
        /// </summary>
        public string DWCBTSLB_MC { get; set; }

        /// <summary>
        /// 开始缴费月份
        /// </summary>
        public string KSJFYF { get; set; }

        /// <summary>
        /// 停止缴费年月
        /// </summary>
        public string TZJFYF { get; set; }

        /// <summary>
        /// 服务器时间
        /// </summary>
        public string FWQSJ { get; set; }

        /// <summary>
        /// 人员特殊类别代码
        ///		'10'	享受长期照护保险待遇人员
        ///		'11'	离休人员
        ///		'111'	退役士兵
        ///		'16'	见义勇为人员
        ///		'192'	退役运动员
        ///		'430'	重病人员
        ///		'430'	机关事业单位退役士官
        ///		'24'	残疾人
        ///		'282'	特种从业人员
        ///
        ///		'450'	职工医保单位在基本养老保险困难企业的特殊人员
        ///		'460'	职工医保单位在基本医疗保险困难企业的特殊人员		
        ///		'470'	职工医保单位在长期照护保险困难企业的特殊人员
        ///	人员类别特殊标处理
        ///		参保险种（征收项目）	参保人员性质 CBRYXZ		人员特殊标识		
        ///		机关事业单位基本养老保险	02	表A_GRQK、表A_ZDQK符合人员特殊类别的人员，同人员特殊类别	CBRYTSLB_DM 
        ///		机关事业单位基本医疗保险	02	
        ///		机关事业单位工伤保险	02	
        ///		机关事业单位失业保险	02	
        ///		机关事业单位生育保险	02	
        ///		城乡居民基本养老保险	04	
        ///	城乡居民基本医疗保险	04	
        ///		职工基本养老保险	01	征收项目为职工基本养老保险，表A_GRQK参保人员性质为“Z”以及人员特殊类别为430、192和193的一类特殊人员，同表A_DWZYRYTSLB征收子目下人员特殊类别的人员，默认人员特殊类别为430，即离休干部，如选择其他类别，需修改	CBRYTSLB_DM 与A_DWZYRYTSLB.JFRYLB_DM的关系，A_DWZYRYTSLB只包含430 和192
        ///	192默认为退役运动员，如选择其他类别，需修改其人员特殊类别
        ///		璒基本合度较保险	01	征收项目为职工基本合度较保险，表A_GRQK参保人员性质为“Z”以及人员特殊类别为430、192和193的一类特殊人员，同表A_DWZYRYTSLB征收子目下人员特殊类别的人员，默认人员特殊类别为111，即退役士兵，如选择其他类别，需修改	CBRYTSLB_DM 与A_DWZYRYTSLB.JFRYLB_DM的关系
        ///2、	特殊人员不公开，在个人权益单中隐藏其他人员类别，用户主动录入的人员除外
        /// </summary>
        public string CBRYTSLB_DM { get; set; }


    }
}
