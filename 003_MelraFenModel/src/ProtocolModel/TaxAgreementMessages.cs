#pragma warning disable 1591

namespace MelraFen.Model.ProtocolModel
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HXZGZS00040Request))]
    public abstract class taxDoc
    {
        private string bbhField;

        private string xmlbhField;

        private string xmlmcField;

        [System.Xml.Serialization.XmlAttributeAttribute("bbh")]
        public string VersionNo
        {
            get { return this.bbhField; }
            set { this.bbhField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("xmlbh")]
        public string MessageNo
        {
            get { return this.xmlbhField; }
            set { this.xmlbhField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("xmlmc")]
        public string MessageName
        {
            get { return this.xmlmcField; }
            set { this.xmlmcField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00039Request : taxDoc
    {
        private TaxAgreementVo zSsfxyVOField;

        [System.Xml.Serialization.XmlElementAttribute("ZSsfxyVO")]
        public TaxAgreementVo AgreementData
        {
            get { return this.zSsfxyVOField; }
            set { this.zSsfxyVOField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00039Response : taxDoc
    {
        private string sfxydjuuidField;

        [System.Xml.Serialization.XmlElementAttribute("sfxydjuuid")]
        public string AgreementUuid
        {
            get { return this.sfxydjuuidField; }
            set { this.sfxydjuuidField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00040Request : taxDoc
    {
        private string zfrDmField;

        private string sfxydjuuidField;

        [System.Xml.Serialization.XmlElementAttribute("zfrDm")]
        public string PayerCode
        {
            get { return this.zfrDmField; }
            set { this.zfrDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sfxydjuuid")]
        public string AgreementUuid
        {
            get { return this.sfxydjuuidField; }
            set { this.sfxydjuuidField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00040Response : taxDoc
    {
        private string returnmessageField;

        public string returnmessage
        {
            get { return this.returnmessageField; }
            set { this.returnmessageField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxAgreementVo
    {
        private string sfxydjuuidField;

        private string pkbzField;

        private string djxhField;

        private string skssswjgDmField;

        private string sfxyhField;

        private string yhhbDmField;

        private string qsyhhhField;

        private string khyhhhField;

        private string jkzhField;

        private string jkzhmcField;

        private string sfxyyztgRqField;

        private string xzqhszDmField;

        private string yhyywdDmField;

        private string sfxyztDmField;

        private string sfxyyzxxField;

        private string lrrDmField;

        private string xgrDmField;

        private string nsrsbhField;

        [System.Xml.Serialization.XmlElementAttribute("sfxydjuuid")]
        public string AgreementUuid
        {
            get { return this.sfxydjuuidField; }
            set { this.sfxydjuuidField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkbz")]
        public string DebitFlag
        {
            get { return this.pkbzField; }
            set { this.pkbzField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("djxh")]
        public string RegistrationNo
        {
            get { return this.djxhField; }
            set { this.djxhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("skssswjgDm")]
        public string PaymentTaxOfficeCode
        {
            get { return this.skssswjgDmField; }
            set { this.skssswjgDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sfxyh")]
        public string AgreementNo
        {
            get { return this.sfxyhField; }
            set { this.sfxyhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("yhhbDm")]
        public string BankCurrencyCode
        {
            get { return this.yhhbDmField; }
            set { this.yhhbDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("qsyhhh")]
        public string BankClearingNo
        {
            get { return this.qsyhhhField; }
            set { this.qsyhhhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("khyhhh")]
        public string OpeningBankNo
        {
            get { return this.khyhhhField; }
            set { this.khyhhhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("jkzh")]
        public string PaymentAccountNo
        {
            get { return this.jkzhField; }
            set { this.jkzhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("jkzhmc")]
        public string PaymentAccountName
        {
            get { return this.jkzhmcField; }
            set { this.jkzhmcField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sfxyyztgRq")]
        public string AgreementVerifyPassDate
        {
            get { return this.sfxyyztgRqField; }
            set { this.sfxyyztgRqField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("xzqhszDm")]
        public string RegionCode
        {
            get { return this.xzqhszDmField; }
            set { this.xzqhszDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("yhyywdDm")]
        public string BankBranchCode
        {
            get { return this.yhyywdDmField; }
            set { this.yhyywdDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sfxyztDm")]
        public string AgreementStatusCode
        {
            get { return this.sfxyztDmField; }
            set { this.sfxyztDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sfxyyzxx")]
        public string AgreementVerifyInfo
        {
            get { return this.sfxyyzxxField; }
            set { this.sfxyyzxxField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("lrrDm")]
        public string EntryUserCode
        {
            get { return this.lrrDmField; }
            set { this.lrrDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("xgrDm")]
        public string ModifierCode
        {
            get { return this.xgrDmField; }
            set { this.xgrDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("nsrsbh")]
        public string TaxpayerId
        {
            get { return this.nsrsbhField; }
            set { this.nsrsbhField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00042Request : taxDoc
    {
        private TaxAgreementVo zSsfxyVOField;

        [System.Xml.Serialization.XmlElementAttribute("ZSsfxyVO")]
        public TaxAgreementVo AgreementData
        {
            get { return this.zSsfxyVOField; }
            set { this.zSsfxyVOField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00042Response : taxDoc
    {
        private string returnmessageField;

        private string recodeField;

        public string returnmessage
        {
            get { return this.returnmessageField; }
            set { this.returnmessageField = value; }
        }

        public string recode
        {
            get { return this.recodeField; }
            set { this.recodeField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00193Request : taxDoc
    {
        private TaxAgreementVo zSsfxyVOField;

        [System.Xml.Serialization.XmlElementAttribute("ZSsfxyVO")]
        public TaxAgreementVo AgreementData
        {
            get { return this.zSsfxyVOField; }
            set { this.zSsfxyVOField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00193Response : taxDoc
    {
        private string returnmessageField;

        public string returnmessage
        {
            get { return this.returnmessageField; }
            set { this.returnmessageField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00996Request : taxDoc
    {
        private string djxhField;

        [System.Xml.Serialization.XmlElementAttribute("djxh")]
        public string RegistrationNo
        {
            get { return this.djxhField; }
            set { this.djxhField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class HXZGZS00996Response : taxDoc
    {
        private HXZGZS00996ResponseSfxyxxGrid sfxyxxGridField;

        public HXZGZS00996ResponseSfxyxxGrid sfxyxxGrid
        {
            get { return this.sfxyxxGridField; }
            set { this.sfxyxxGridField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HXZGZS00996ResponseSfxyxxGrid
    {
        private TaxAgreementInfoVo[] sfxyxxGridlbField;

        [System.Xml.Serialization.XmlElementAttribute("sfxyxxGridlb")]
        public TaxAgreementInfoVo[] AgreementInfoList
        {
            get { return this.sfxyxxGridlbField; }
            set { this.sfxyxxGridlbField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class TaxAgreementInfoVo
    {
        private string sfxydjuuidField;

        private string djxhField;

        private string skssswjgDmField;

        private string sfxyhField;

        private string yhhbDmField;

        private string yhyywdDmField;

        private string xzqhszDmField;

        private string qsyhhhField;

        private string khyhhhField;

        private string jkzhField;

        private string jkzhmcField;

        private string sfxyztDmField;

        private string sfxyyzxxField;

        private string sfxyyztgRqField;

        private string pkbzField;

        private string sjtbSjField;

        [System.Xml.Serialization.XmlElementAttribute("sfxydjuuid")]
        public string AgreementUuid
        {
            get { return this.sfxydjuuidField; }
            set { this.sfxydjuuidField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("djxh")]
        public string RegistrationNo
        {
            get { return this.djxhField; }
            set { this.djxhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("skssswjgDm")]
        public string PaymentTaxOfficeCode
        {
            get { return this.skssswjgDmField; }
            set { this.skssswjgDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sfxyh")]
        public string AgreementNo
        {
            get { return this.sfxyhField; }
            set { this.sfxyhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("yhhbDm")]
        public string BankCurrencyCode
        {
            get { return this.yhhbDmField; }
            set { this.yhhbDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("yhyywdDm")]
        public string BankBranchCode
        {
            get { return this.yhyywdDmField; }
            set { this.yhyywdDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("xzqhszDm")]
        public string RegionCode
        {
            get { return this.xzqhszDmField; }
            set { this.xzqhszDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("qsyhhh")]
        public string BankClearingNo
        {
            get { return this.qsyhhhField; }
            set { this.qsyhhhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("khyhhh")]
        public string OpeningBankNo
        {
            get { return this.khyhhhField; }
            set { this.khyhhhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("jkzh")]
        public string PaymentAccountNo
        {
            get { return this.jkzhField; }
            set { this.jkzhField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("jkzhmc")]
        public string PaymentAccountName
        {
            get { return this.jkzhmcField; }
            set { this.jkzhmcField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sfxyztDm")]
        public string AgreementStatusCode
        {
            get { return this.sfxyztDmField; }
            set { this.sfxyztDmField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sfxyyzxx")]
        public string AgreementVerifyInfo
        {
            get { return this.sfxyyzxxField; }
            set { this.sfxyyzxxField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sfxyyztgRq")]
        public string AgreementVerifyPassDate
        {
            get { return this.sfxyyztgRqField; }
            set { this.sfxyyztgRqField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkbz")]
        public string DebitFlag
        {
            get { return this.pkbzField; }
            set { this.pkbzField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("sjtbSj")]
        public string ReportTime
        {
            get { return this.sjtbSjField; }
            set { this.sjtbSjField = value; }
        }
    }
}
#pragma warning restore 1591
