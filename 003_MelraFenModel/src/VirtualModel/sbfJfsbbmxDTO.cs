namespace MelraFen.Model.VirtualModel {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class sbfJfsbbmxDTO {
        
        private string jfmxxhField;
        
        private string sbjbjgDmField;
        
        private string cxjmsbbmField;
        
        private string jhsxField;
        
        private string xzjdDmField;
        
        private string sqczDmField;
        
        private string zsxmDmField;
        
        private string zspmDmField;
        
        private string zszmDmField;
        
        private string jfndField;
        
        private double yjfeField;
        
        private string sfzjhmField;
        
        /// <remarks/>
        public string sfzjhm {
            get {
                return this.sfzjhmField;
            }
            set {
                this.sfzjhmField = value;
            }
        }
        
        /// <remarks/>
        public string jfmxxh {
            get {
                return this.jfmxxhField;
            }
            set {
                this.jfmxxhField = value;
            }
        }
        
        /// <remarks/>
        public string sbjbjgDm {
            get {
                return this.sbjbjgDmField;
            }
            set {
                this.sbjbjgDmField = value;
            }
        }
        
        /// <remarks/>
        public string cxjmsbbm {
            get {
                return this.cxjmsbbmField;
            }
            set {
                this.cxjmsbbmField = value;
            }
        }
        
        /// <remarks/>
        public string jhsx {
            get {
                return this.jhsxField;
            }
            set {
                this.jhsxField = value;
            }
        }
        
        /// <remarks/>
        public string xzjdDm {
            get {
                return this.xzjdDmField;
            }
            set {
                this.xzjdDmField = value;
            }
        }
        
        /// <remarks/>
        public string sqczDm {
            get {
                return this.sqczDmField;
            }
            set {
                this.sqczDmField = value;
            }
        }
        
        /// <remarks/>
        public string zsxmDm {
            get {
                return this.zsxmDmField;
            }
            set {
                this.zsxmDmField = value;
            }
        }
        
        /// <remarks/>
        public string zspmDm {
            get {
                return this.zspmDmField;
            }
            set {
                this.zspmDmField = value;
            }
        }
        
        /// <remarks/>
        public string zszmDm {
            get {
                return this.zszmDmField;
            }
            set {
                this.zszmDmField = value;
            }
        }
        
        /// <remarks/>
        public string jfnd {
            get {
                return this.jfndField;
            }
            set {
                this.jfndField = value;
            }
        }
        
        /// <remarks/>
        public double yjfe {
            get {
                return this.yjfeField;
            }
            set {
                this.yjfeField = value;
            }
        }
    }
}
