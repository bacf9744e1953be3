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
        public string lhjydjxh {
            get {
                return this.lhjydjxhField;
            }
            set {
                this.lhjydjxhField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zgswjgDm")]
        public string zgswjgDm {
            get {
                return this.zgswjgDmField;
            }
            set {
                this.zgswjgDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("jfrlxDm")]
        public string jfrlxDm {
            get {
                return this.jfrlxDmField;
            }
            set {
                this.jfrlxDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbfsDm")]
        public string sbfsDm {
            get {
                return this.sbfsDmField;
            }
            set {
                this.sbfsDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbsxDm")]
        public string sbsxDm {
            get {
                return this.sbsxDmField;
            }
            set {
                this.sbsxDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("yzpzzlDm")]
        public string yzpzzlDm {
            get {
                return this.yzpzzlDmField;
            }
            set {
                this.yzpzzlDmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bz")]
        public string bz {
            get {
                return this.bzField;
            }
            set {
                this.bzField = value;
            }
        }
    }
}
