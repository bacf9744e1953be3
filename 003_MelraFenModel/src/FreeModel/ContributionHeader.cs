namespace MelraFen.Model.FreeModel {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("sbfJfsbbZxx")]
    public class sbfJfsbbZxx {
        
        private string lhjydjxhField;
        
        private string zgswjgDmField;
        
        private string jfrlxDmField;
        
        private string sbfsDmField;
        
        private string sbsxDmField;
        
        private string yzpzzlDmField;
        
        private string bzField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lhjydjxh")]
        public string RegistrationNo {
            get {
                return this.lhjydjxhField;
            }
            set {
                this.lhjydjxhField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zgswjgDm")]
        public string TaxBureauCode {
            get {
                return this.zgswjgDmField;
            }
            set {
                this.zgswjgDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("jfrlxDm")]
        public string PaymentTypeCode {
            get {
                return this.jfrlxDmField;
            }
            set {
                this.jfrlxDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbfsDm")]
        public string DeclarationMethodCode {
            get {
                return this.sbfsDmField;
            }
            set {
                this.sbfsDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbsxDm")]
        public string DeclarationItemCode {
            get {
                return this.sbsxDmField;
            }
            set {
                this.sbsxDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("yzpzzlDm")]
        public string VoucherTypeCode {
            get {
                return this.yzpzzlDmField;
            }
            set {
                this.yzpzzlDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bz")]
        public string Remark {
            get {
                return this.bzField;
            }
            set {
                this.bzField = value;
            }
        }
    }
}
