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
        public string lhjyryhdId {
            get {
                return this.lhjyryhdIdField;
            }
            set {
                this.lhjyryhdIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sjly")]
        public string sjly {
            get {
                return this.sjlyField;
            }
            set {
                this.sjlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("jhsx")]
        public string jhsx {
            get {
                return this.jhsxField;
            }
            set {
                this.jhsxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sblsh")]
        public string sblsh {
            get {
                return this.sblshField;
            }
            set {
                this.sblshField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("xxh")]
        public long xxh {
            get {
                return this.xxhField;
            }
            set {
                this.xxhField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbjbjgDm")]
        public string sbjbjgDm {
            get {
                return this.sbjbjgDmField;
            }
            set {
                this.sbjbjgDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lhjysbbm")]
        public string lhjysbbm {
            get {
                return this.lhjysbbmField;
            }
            set {
                this.lhjysbbmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fkssrqq")]
        public string fkssrqq {
            get {
                return this.fkssrqqField;
            }
            set {
                this.fkssrqqField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fkssqz")]
        public string fkssqz {
            get {
                return this.fkssqzField;
            }
            set {
                this.fkssqzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zsxmDm")]
        public string zsxmDm {
            get {
                return this.zsxmDmField;
            }
            set {
                this.zsxmDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zspmDm")]
        public string zspmDm {
            get {
                return this.zspmDmField;
            }
            set {
                this.zspmDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zszmDm")]
        public string zszmDm {
            get {
                return this.zszmDmField;
            }
            set {
                this.zszmDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("jfjs")]
        public double jfjs {
            get {
                return this.jfjsField;
            }
            set {
                this.jfjsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("jfbl")]
        public double jfbl {
            get {
                return this.jfblField;
            }
            set {
                this.jfblField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("yjfe")]
        public double yjfe {
            get {
                return this.yjfeField;
            }
            set {
                this.yjfeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hdscrq")]
        public string hdscrq {
            get {
                return this.hdscrqField;
            }
            set {
                this.hdscrqField = value;
            }
        }
    }
}
