namespace MelraFen.Model.FreeModel {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("sbfJfsbbmxList")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class sbfJfsbbmxList {
        
        private sbfJfsbbmxDTO[] sbfJfsbbmxDTOField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="sbfJfsbbmxDTO")]
        public sbfJfsbbmxDTO[] sbfJfsbbmxDTO {
            get {
                return this.sbfJfsbbmxDTOField;
            }
            set {
                this.sbfJfsbbmxDTOField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("sbfJfsbbmxDTO")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class sbfJfsbbmxDTO {
        
        private string lhjyryhdIdField;
        
        private string sjlyField;
        
        private string jhsxField;
        
        private string sblshField;
        
        private long xxhField;
        
        private string sbjbjgDmField;
        
        private string lhjysbbmField;
        
        private string fkssrqqField;
        
        private string fkssqzField;
        
        private string zsxmDmField;
        
        private string zspmDmField;
        
        private string zszmDmField;
        
        private double jfjsField;
        
        private double jfblField;
        
        private double yjfeField;
        
        private string hdscrqField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lhjyryhdId")]
        public string PersonnelHoldingId {
            get {
                return this.lhjyryhdIdField;
            }
            set {
                this.lhjyryhdIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sjly")]
        public string DataSource {
            get {
                return this.sjlyField;
            }
            set {
                this.sjlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("jhsx")]
        public string PlanAttribute {
            get {
                return this.jhsxField;
            }
            set {
                this.jhsxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sblsh")]
        public string DeclarationSerialNo {
            get {
                return this.sblshField;
            }
            set {
                this.sblshField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("xxh")]
        public long LineNumber {
            get {
                return this.xxhField;
            }
            set {
                this.xxhField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbjbjgDm")]
        public string DeclaringAgencyCode {
            get {
                return this.sbjbjgDmField;
            }
            set {
                this.sbjbjgDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lhjysbbm")]
        public string DeclarationFormCode {
            get {
                return this.lhjysbbmField;
            }
            set {
                this.lhjysbbmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fkssrqq")]
        public string PaymentPeriodStart {
            get {
                return this.fkssrqqField;
            }
            set {
                this.fkssrqqField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fkssqz")]
        public string PaymentPeriodEnd {
            get {
                return this.fkssqzField;
            }
            set {
                this.fkssqzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zsxmDm")]
        public string TaxItemCode {
            get {
                return this.zsxmDmField;
            }
            set {
                this.zsxmDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zspmDm")]
        public string TaxSubItemCode {
            get {
                return this.zspmDmField;
            }
            set {
                this.zspmDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zszmDm")]
        public string TaxDetailCode {
            get {
                return this.zszmDmField;
            }
            set {
                this.zszmDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("jfjs")]
        public double PaymentBase {
            get {
                return this.jfjsField;
            }
            set {
                this.jfjsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("jfbl")]
        public double PaymentRate {
            get {
                return this.jfblField;
            }
            set {
                this.jfblField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("yjfe")]
        public double PayableAmount {
            get {
                return this.yjfeField;
            }
            set {
                this.yjfeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hdscrq")]
        public string HoldingCreateDate {
            get {
                return this.hdscrqField;
            }
            set {
                this.hdscrqField = value;
            }
        }
    }
}
