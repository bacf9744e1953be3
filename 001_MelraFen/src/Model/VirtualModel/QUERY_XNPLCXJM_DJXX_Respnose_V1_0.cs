using System;
using System.Xml.Serialization;

namespace MelraFen.Model.VirtualModel
{
    [Serializable]
    [XmlRootAttribute("ROOT", Namespace = "", IsNullable = false)]
    public class QUERY_XNPLCXJM_DJXX_Respnose_V1_0
    {
        [XmlElement("RESULT_CODE")]
        public string RESULT_CODE;//00代码成功，01代表失败

        [XmlElement("RESULT_MSG")]
        public string RESULT_MSG;//返回信息

        [XmlElement("XNPL_DJXX")]
        public XNPL_DJXX XNPL_DJXX;//虚拟户登记信息

        [XmlElement("CWMX")]
        public CWMX CWMX;//错误码信息

        [XmlElement("JCSJ_SBF_MESS")]
        public string JCSJ_SBF_MESS;//调用原因

        [XmlElement("FWQSJ")]
        public string FWQSJ;//服务器时间
    }

    #region YHQ_JCJFKHHXX
    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public  class XNPL_DJXX
    {

        private DJXX[] dJXXField;

        [System.Xml.Serialization.XmlElementAttribute("DJXX")]
        public DJXX[] DJXX
        {
            get
            {
                return this.dJXXField;
            }
            set
            {
                this.dJXXField = value;
            }
        }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public  class DJXX
    {

        private string sFZJLXField;

        private string sFZJHMField;
        private string jFRSBHField;
        private string xMField;

        private string sEXField;

        private string dJXHField;

        private string xBMCField;

        private string cSRQField;
        private string cNRQField;

        private string xSRBZField;
        private string cBRYZTDMField;
        private string cBRYZTMCField;

        private string dZBZField;
        private string cBRLYDMField;
        private string cBRLYMCField;
        private string lXDHField;

        private string lXDZField;

        private string gJDQDMField;

        private string mZField;

        private string dJLXField;

        private string jXLXField;

        private string zYYQKField;

        private string bSQXField;

        private string jTYSRField;

        private string bYWQKField;

        private string bYYXField;

        private string xLField;

        private string sFZCField;

        private string tDGZZField;

        private string tDZFBZField;

        private string jGRYBZField;

        private string rYZTField;

        private string cYBZField;

        private string cBSHBZField;

        private string sJLYField;

        private string sHBZField;

        private string cZRQField;

        private string cZYField;

        private string dEJCZBZField;

        private string jFFSDMField;

        private string jFFSMCField;

        private string jFPZZLDMField;

        private string jFPZZLMCField;

        private string zGSWSKFJ_DMField;

        private string zGSWSKFJ_MCField;

        private CXJM_CBXX xNPL_CBXXField;

        public string SFZJLX
        {
            get
            {
                return this.sFZJLXField;
            }
            set
            {
                this.sFZJLXField = value;
            }
        }

        public string SFZJHM
        {
            get
            {
                return this.sFZJHMField;
            }
            set
            {
                this.sFZJHMField = value;
            }
        }

        public string JFRSBH
        {
            get
            {
                return this.jFRSBHField;
            }
            set
            {
                this.jFRSBHField = value;
            }
        }

        public string XM
        {
            get
            {
                return this.xMField;
            }
            set
            {
                this.xMField = value;
            }
        }

        public string SEX
        {
            get
            {
                return this.sEXField;
            }
            set
            {
                this.sEXField = value;
            }
        }

        public string DJXH
        {
            get
            {
                return this.dJXHField;
            }
            set
            {
                this.dJXHField = value;
            }
        }

        public string XBMC
        {
            get
            {
                return this.xBMCField;
            }
            set
            {
                this.xBMCField = value;
            }
        }

        public string CSRQ
        {
            get
            {
                return this.cSRQField;
            }
            set
            {
                this.cSRQField = value;
            }
        }

        public string CNRQ
        {
            get
            {
                return this.cNRQField;
            }
            set
            {
                this.cNRQField = value;
            }
        }

        public string XSRBZ
        {
            get
            {
                return this.xSRBZField;
            }
            set
            {
                this.xSRBZField = value;
            }
        }

        public string CBRYZTDM
        {
            get
            {
                return this.cBRYZTDMField;
            }
            set
            {
                this.cBRYZTDMField = value;
            }
        }

        public string CBRYZTMC
        {
            get
            {
                return this.cBRYZTMCField;
            }
            set
            {
                this.cBRYZTMCField = value;
            }
        }

        public string DZBZ
        {
            get
            {
                return this.dZBZField;
            }
            set
            {
                this.dZBZField = value;
            }
        }

        public string CBRLYDM
        {
            get
            {
                return this.cBRLYDMField;
            }
            set
            {
                this.cBRLYDMField = value;
            }
        }

        public string CBRLYMC
        {
            get
            {
                return this.cBRLYMCField;
            }
            set
            {
                this.cBRLYMCField = value;
            }
        }

        public string LXDH
        {
            get
            {
                return this.lXDHField;
            }
            set
            {
                this.lXDHField = value;
            }
        }

        public string LXDZ
        {
            get
            {
                return this.lXDZField;
            }
            set
            {
                this.lXDZField = value;
            }
        }

        public string GJDQDM
        {
            get
            {
                return this.gJDQDMField;
            }
            set
            {
                this.gJDQDMField = value;
            }
        }

        public string MZ
        {
            get
            {
                return this.mZField;
            }
            set
            {
                this.mZField = value;
            }
        }

        public string DJLX
        {
            get
            {
                return this.dJLXField;
            }
            set
            {
                this.dJLXField = value;
            }
        }

        public string JXLX
        {
            get
            {
                return this.jXLXField;
            }
            set
            {
                this.jXLXField = value;
            }
        }

        public string ZYYQK
        {
            get
            {
                return this.zYYQKField;
            }
            set
            {
                this.zYYQKField = value;
            }
        }

        public string BSQX
        {
            get
            {
                return this.bSQXField;
            }
            set
            {
                this.bSQXField = value;
            }
        }

        public string JTYSR
        {
            get
            {
                return this.jTYSRField;
            }
            set
            {
                this.jTYSRField = value;
            }
        }

        public string BYWQK
        {
            get
            {
                return this.bYWQKField;
            }
            set
            {
                this.bYWQKField = value;
            }
        }

        public string BYYX
        {
            get
            {
                return this.bYYXField;
            }
            set
            {
                this.bYYXField = value;
            }
        }

        public string XL
        {
            get
            {
                return this.xLField;
            }
            set
            {
                this.xLField = value;
            }
        }

        public string SFZC
        {
            get
            {
                return this.sFZCField;
            }
            set
            {
                this.sFZCField = value;
            }
        }

        public string TDGZZ
        {
            get
            {
                return this.tDGZZField;
            }
            set
            {
                this.tDGZZField = value;
            }
        }

        public string TDZFBZ
        {
            get
            {
                return this.tDZFBZField;
            }
            set
            {
                this.tDZFBZField = value;
            }
        }

        public string JGRYBZ
        {
            get
            {
                return this.jGRYBZField;
            }
            set
            {
                this.jGRYBZField = value;
            }
        }

        public string RYZT
        {
            get
            {
                return this.rYZTField;
            }
            set
            {
                this.rYZTField = value;
            }
        }

        public string CYBZ
        {
            get
            {
                return this.cYBZField;
            }
            set
            {
                this.cYBZField = value;
            }
        }

        public string CBSHBZ
        {
            get
            {
                return this.cBSHBZField;
            }
            set
            {
                this.cBSHBZField = value;
            }
        }

        public string SJLY
        {
            get
            {
                return this.sJLYField;
            }
            set
            {
                this.sJLYField = value;
            }
        }

        public string SHBZ
        {
            get
            {
                return this.sHBZField;
            }
            set
            {
                this.sHBZField = value;
            }
        }

        public string CZRQ
        {
            get
            {
                return this.cZRQField;
            }
            set
            {
                this.cZRQField = value;
            }
        }

        public string CZY
        {
            get
            {
                return this.cZYField;
            }
            set
            {
                this.cZYField = value;
            }
        }

        public string DEJCZBZ
        {
            get
            {
                return this.dEJCZBZField;
            }
            set
            {
                this.dEJCZBZField = value;
            }
        }

        public string JFFSDM
        {
            get
            {
                return this.jFFSDMField;
            }
            set
            {
                this.jFFSDMField = value;
            }
        }

        public string JFFSMC
        {
            get
            {
                return this.jFFSMCField;
            }
            set
            {
                this.jFFSMCField = value;
            }
        }

        public string JFPZZLDM
        {
            get
            {
                return this.jFPZZLDMField;
            }
            set
            {
                this.jFPZZLDMField = value;
            }
        }

        public string JFPZZLMC
        {
            get
            {
                return this.jFPZZLMCField;
            }
            set
            {
                this.jFPZZLMCField = value;
            }
        }

        public string ZGSWSKFJ_DM
        {
            get
            {
                return this.zGSWSKFJ_DMField;
            }
            set
            {
                this.zGSWSKFJ_DMField = value;
            }
        }

        public string ZGSWSKFJ_MC
        {
            get
            {
                return this.zGSWSKFJ_MCField;
            }
            set
            {
                this.zGSWSKFJ_MCField = value;
            }
        }

        /// <summary>
        /// 已满18周岁标志
        /// </summary>
        public string GZYXM18BZ { get; set; }

        public CXJM_CBXX CXJM_CBXX
        {
            get
            {
                return this.xNPL_CBXXField;
            }
            set
            {
                this.xNPL_CBXXField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class CXJM_CBXX
    {

        private CBXX[] cBXXField;

        [System.Xml.Serialization.XmlElementAttribute("CBXX")]
        public CBXX[] CBXX
        {
            get
            {
                return this.cBXXField;
            }
            set
            {
                this.cBXXField = value;
            }
        }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public  class CBXX
    {

        private string rYBHField;
        private string sSXZQH_DMField;

        private string sSXZQH_MCField;

        private string sBJBJG_DMField;

        private string sBJBJG_MCField;

        private string sBJBZTDMField;

        private string sBJBZTMCField;

        private string sBZZTBGRQField;

        private string sBZZTBGYYField;

        private string cBBZField;

        private string sHMField;

        private string sBHMField;

        private string sQCZ_DMField;

        private string sBKAField;

        private string xNPLX_DMField;

        private string xNPLX_MCField;

        private string cBRYTSLB_DMField;

        private string cBRYTSLB_MCField;

        private string cBRYLB_DMField;

        private string cBRYLB_MCField;

        private string jDCBR_SFZJLXField;

        private string jDCBR_SFZJHMField;

        private string jDCBR_XMField;

        private string jDCBR_MZField;

        private string jDCBR_XBDMField;

        private string jDCBR_ZZField;

        private string jDCBR_ZJHMField;

        private CXJM_CBXZ xNPL_CBXZField;

        public string RYBH
        {
            get
            {
                return this.rYBHField;
            }
            set
            {
                this.rYBHField = value;
            }
        }

        public string SSXZQH_DM
        {
            get
            {
                return this.sSXZQH_DMField;
            }
            set
            {
                this.sSXZQH_DMField = value;
            }
        }

        public string SSXZQH_MC
        {
            get
            {
                return this.sSXZQH_MCField;
            }
            set
            {
                this.sSXZQH_MCField = value;
            }
        }

        public string SBJBJG_DM
        {
            get
            {
                return this.sBJBJG_DMField;
            }
            set
            {
                this.sBJBJG_DMField = value;
            }
        }

        public string SBJBJG_MC
        {
            get
            {
                return this.sBJBJG_MCField;
            }
            set
            {
                this.sBJBJG_MCField = value;
            }
        }

        public string SBJBZTDM
        {
            get
            {
                return this.sBJBZTDMField;
            }
            set
            {
                this.sBJBZTDMField = value;
            }
        }

        public string SBJBZTMC
        {
            get
            {
                return this.sBJBZTMCField;
            }
            set
            {
                this.sBJBZTMCField = value;
            }
        }

        public string SBZZTBGRQ
        {
            get
            {
                return this.sBZZTBGRQField;
            }
            set
            {
                this.sBZZTBGRQField = value;
            }
        }

        public string SBZZTBGYY
        {
            get
            {
                return this.sBZZTBGYYField;
            }
            set
            {
                this.sBZZTBGYYField = value;
            }
        }

        public string CBBZ
        {
            get
            {
                return this.cBBZField;
            }
            set
            {
                this.cBBZField = value;
            }
        }

        public string SHM
        {
            get
            {
                return this.sHMField;
            }
            set
            {
                this.sHMField = value;
            }
        }

        public string SBHM
        {
            get
            {
                return this.sBHMField;
            }
            set
            {
                this.sBHMField = value;
            }
        }

        public string SQCZ_DM
        {
            get
            {
                return this.sQCZ_DMField;
            }
            set
            {
                this.sQCZ_DMField = value;
            }
        }

        public string SBKA
        {
            get
            {
                return this.sBKAField;
            }
            set
            {
                this.sBKAField = value;
            }
        }

        public string XNPLX_DM
        {
            get
            {
                return this.xNPLX_DMField;
            }
            set
            {
                this.xNPLX_DMField = value;
            }
        }

        public string XNPLX_MC
        {
            get
            {
                return this.xNPLX_MCField;
            }
            set
            {
                this.xNPLX_MCField = value;
            }
        }

        public string CBRYTSLB_DM
        {
            get
            {
                return this.cBRYTSLB_DMField;
            }
            set
            {
                this.cBRYTSLB_DMField = value;
            }
        }

        public string CBRYTSLB_MC
        {
            get
            {
                return this.cBRYTSLB_MCField;
            }
            set
            {
                this.cBRYTSLB_MCField = value;
            }
        }

        public string CBRYLB_DM
        {
            get
            {
                return this.cBRYLB_DMField;
            }
            set
            {
                this.cBRYLB_DMField = value;
            }
        }

        public string CBRYLB_MC
        {
            get
            {
                return this.cBRYLB_MCField;
            }
            set
            {
                this.cBRYLB_MCField = value;
            }
        }

        public string JDCBR_SFZJLX
        {
            get
            {
                return this.jDCBR_SFZJLXField;
            }
            set
            {
                this.jDCBR_SFZJLXField = value;
            }
        }

        public string JDCBR_SFZJHM
        {
            get
            {
                return this.jDCBR_SFZJHMField;
            }
            set
            {
                this.jDCBR_SFZJHMField = value;
            }
        }

        public string JDCBR_XM
        {
            get
            {
                return this.jDCBR_XMField;
            }
            set
            {
                this.jDCBR_XMField = value;
            }
        }

        public string JDCBR_MZ
        {
            get
            {
                return this.jDCBR_MZField;
            }
            set
            {
                this.jDCBR_MZField = value;
            }
        }

        public string JDCBR_XBDM
        {
            get
            {
                return this.jDCBR_XBDMField;
            }
            set
            {
                this.jDCBR_XBDMField = value;
            }
        }

        public string JDCBR_ZZ
        {
            get
            {
                return this.jDCBR_ZZField;
            }
            set
            {
                this.jDCBR_ZZField = value;
            }
        }

        public string JDCBR_ZJHM
        {
            get
            {
                return this.jDCBR_ZJHMField;
            }
            set
            {
                this.jDCBR_ZJHMField = value;
            }
        }

        public CXJM_CBXZ CXJM_CBXZ
        {
            get
            {
                return this.xNPL_CBXZField;
            }
            set
            {
                this.xNPL_CBXZField = value;
            }
        }

        /// <summary>
        /// 参保人员性质
        /// </summary>
        public string CBRYXZ { get; set; }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public  class CXJM_CBXZ
    {

        private CBXZ[] cBXZField;

        [System.Xml.Serialization.XmlElementAttribute("CBXZ")]
        public CBXZ[] CBXZ
        {
            get
            {
                return this.cBXZField;
            }
            set
            {
                this.cBXZField = value;
            }
        }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public  class CBXZ
    {

        private string dEJCZBZField;

        private string jFFSDMField;

        private string jFFSMCField;

        private string jFPZZLDM;

        private string jFPZZLMC;

        private string zSXM_DMField;

        private string zSXM_MCField;

        private string zSPM_DMField;

        private string zSPM_MCField;

        private string zSZM_DMField;

        private string zSZM_MCField;

        private string jDXZ_DMField;

        private string jDXZ_MCField;

        private string sQCZ_DMField;

        private string sQCZ_MCField;

        private string cBRYTSLB_DMField;

        private string cBRYTSLB_MCField;

        private string jFDWEDJSRQField;

        private string jFDWWSJSRQField;

        private string jFDWFZRQField;

        private string jFDWEDXGRQField;

        private string kSJFYFField;

        private string tZJFYFField;

        private string bSKSSKYFField;

        private string bSJSSKYFField;

        private string jFRDJZTDMField;

        private string jFRDJZTMCField;

        private string tCQ_BMField;

        public string DEJCZBZ
        {
            get
            {
                return this.dEJCZBZField;
            }
            set
            {
                this.dEJCZBZField = value;
            }
        }

        public string JFFSDM
        {
            get
            {
                return this.jFFSDMField;
            }
            set
            {
                this.jFFSDMField = value;
            }
        }

        public string JFFSMC
        {
            get
            {
                return this.jFFSMCField;
            }
            set
            {
                this.jFFSMCField = value;
            }
        }

        public string JFPZZLDM
        {
            get
            {
                return this.jFPZZLDM;
            }
            set
            {
                this.jFPZZLDM = value;
            }
        }

        public string JFPZZLMC
        {
            get
            {
                return this.jFPZZLMC;
            }
            set
            {
                this.jFPZZLMC = value;
            }
        }

        public string ZSXM_DM
        {
            get
            {
                return this.zSXM_DMField;
            }
            set
            {
                this.zSXM_DMField = value;
            }
        }

        public string ZSXM_MC
        {
            get
            {
                return this.zSXM_MCField;
            }
            set
            {
                this.zSXM_MCField = value;
            }
        }

        public string ZSPM_DM
        {
            get
            {
                return this.zSPM_DMField;
            }
            set
            {
                this.zSPM_DMField = value;
            }
        }

        public string ZSPM_MC
        {
            get
            {
                return this.zSPM_MCField;
            }
            set
            {
                this.zSPM_MCField = value;
            }
        }

        public string ZSZM_DM
        {
            get
            {
                return this.zSZM_DMField;
            }
            set
            {
                this.zSZM_DMField = value;
            }
        }

        public string ZSZM_MC
        {
            get
            {
                return this.zSZM_MCField;
            }
            set
            {
                this.zSZM_MCField = value;
            }
        }

        public string JDXZ_DM
        {
            get
            {
                return this.jDXZ_DMField;
            }
            set
            {
                this.jDXZ_DMField = value;
            }
        }

        public string JDXZ_MC
        {
            get
            {
                return this.jDXZ_MCField;
            }
            set
            {
                this.jDXZ_MCField = value;
            }
        }

        public string SQCZ_DM
        {
            get
            {
                return this.sQCZ_DMField;
            }
            set
            {
                this.sQCZ_DMField = value;
            }
        }

        public string SQCZ_MC
        {
            get
            {
                return this.sQCZ_MCField;
            }
            set
            {
                this.sQCZ_MCField = value;
            }
        }

        public string CBRYTSLB_DM
        {
            get
            {
                return this.cBRYTSLB_DMField;
            }
            set
            {
                this.cBRYTSLB_DMField = value;
            }
        }

        public string CBRYTSLB_MC
        {
            get
            {
                return this.cBRYTSLB_MCField;
            }
            set
            {
                this.cBRYTSLB_MCField = value;
            }
        }

        public string JFDWEDJSRQ
        {
            get
            {
                return this.jFDWEDJSRQField;
            }
            set
            {
                this.jFDWEDJSRQField = value;
            }
        }

        public string JFDWWSJSRQ
        {
            get
            {
                return this.jFDWWSJSRQField;
            }
            set
            {
                this.jFDWWSJSRQField = value;
            }
        }

        public string JFDWFZRQ
        {
            get
            {
                return this.jFDWFZRQField;
            }
            set
            {
                this.jFDWFZRQField = value;
            }
        }

        public string JFDWEDXGRQ
        {
            get
            {
                return this.jFDWEDXGRQField;
            }
            set
            {
                this.jFDWEDXGRQField = value;
            }
        }

        public string KSJFYF
        {
            get
            {
                return this.kSJFYFField;
            }
            set
            {
                this.kSJFYFField = value;
            }
        }

        public string TZJFYF
        {
            get
            {
                return this.tZJFYFField;
            }
            set
            {
                this.tZJFYFField = value;
            }
        }

        public string BSKSSKYF
        {
            get
            {
                return this.bSKSSKYFField;
            }
            set
            {
                this.bSKSSKYFField = value;
            }
        }

        public string BSJSSKYF
        {
            get
            {
                return this.bSJSSKYFField;
            }
            set
            {
                this.bSJSSKYFField = value;
            }
        }

        public string JFRDJZTDM
        {
            get
            {
                return this.jFRDJZTDMField;
            }
            set
            {
                this.jFRDJZTDMField = value;
            }
        }

        public string JFRDJZTMC
        {
            get
            {
                return this.jFRDJZTMCField;
            }
            set
            {
                this.jFRDJZTMCField = value;
            }
        }

        public string TCQ_BM
        {
            get
            {
                return this.tCQ_BMField;
            }
            set
            {
                this.tCQ_BMField = value;
            }
        }
    }  

    
    /// <summary>
    /// 错误明细表
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public  class CWMX
    {

        private ROW[] rOWField;

        [System.Xml.Serialization.XmlElementAttribute("ROW")]
        public ROW[] ROW
        {
            get
            {
                return this.rOWField;
            }
            set
            {
                this.rOWField = value;
            }
        }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public  class ROW
    {

        private string sFZJHMField;

        private string xMField;

        private string cWYYField;

        public string SFZJHM
        {
            get
            {
                return this.sFZJHMField;
            }
            set
            {
                this.sFZJHMField = value;
            }
        }

        public string XM
        {
            get
            {
                return this.xMField;
            }
            set
            {
                this.xMField = value;
            }
        }

        public string CWYY
        {
            get
            {
                return this.cWYYField;
            }
            set
            {
                this.cWYYField = value;
            }
        }
    }

    #endregion
}
