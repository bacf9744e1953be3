namespace MelraFen.Model.VirtualModel {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public partial class SbfCxjmxnhRcSbYzxxBcRequest : taxDoc {
        
        private string cxjmxnhdjxhField;
        
        private string zgswjgDmField;
        
        private string jfrlxDmField;
        
        private string sbfsDmField;
        
        private string sbsxDmField;
        
        private string yzpzzlDmField;
        
        private string bzField;
        
        private sbfJfsbbmxList sbfJfsbbmxListField;
        
        /// <remarks/>
        public string cxjmxnhdjxh {
            get {
                return this.cxjmxnhdjxhField;
            }
            set {
                this.cxjmxnhdjxhField = value;
            }
        }
        
        /// <remarks/>
        public string zgswjgDm {
            get {
                return this.zgswjgDmField;
            }
            set {
                this.zgswjgDmField = value;
            }
        }
        
        /// <remarks/>
        public string jfrlxDm {
            get {
                return this.jfrlxDmField;
            }
            set {
                this.jfrlxDmField = value;
            }
        }
        
        /// <remarks/>
        public string sbfsDm {
            get {
                return this.sbfsDmField;
            }
            set {
                this.sbfsDmField = value;
            }
        }
        
        /// <remarks/>
        public string sbsxDm {
            get {
                return this.sbsxDmField;
            }
            set {
                this.sbsxDmField = value;
            }
        }
        
        /// <remarks/>
        public string yzpzzlDm {
            get {
                return this.yzpzzlDmField;
            }
            set {
                this.yzpzzlDmField = value;
            }
        }
        
        /// <remarks/>
        public string bz {
            get {
                return this.bzField;
            }
            set {
                this.bzField = value;
            }
        }
        
        /// <remarks/>
        public sbfJfsbbmxList sbfJfsbbmxList {
            get {
                return this.sbfJfsbbmxListField;
            }
            set {
                this.sbfJfsbbmxListField = value;
            }
        }
    }
}
