namespace MelraFen.Model.VirtualModel_LSB {
    using System.Xml.Serialization;
    using MelraFen.Model.VirtualModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public partial class SbfCxjmxnhRcSbYzxxBcRequest : taxDoc {
        
        private string XNHDJXHField;
        
        private string ZGSWJG_DMField;
        
        private string JFRLX_DMField;
        
        private string YZPZZL_DMField;
        
        private string SBYWXTBMField;
        
        private sbfJfsbbmxList sbfJfsbbmxListField;
        
        /// <remarks/>
        public string XNHDJXH {
            get {
                return this.XNHDJXHField;
            }
            set {
                this.XNHDJXHField = value;
            }
        }
        
        /// <remarks/>
        public string ZGSWJG_DM {
            get {
                return this.ZGSWJG_DMField;
            }
            set {
                this.ZGSWJG_DMField = value;
            }
        }
        
        /// <remarks/>
        public string JFRLX_DM {
            get {
                return this.JFRLX_DMField;
            }
            set {
                this.JFRLX_DMField = value;
            }
        }
        
        /// <remarks/>
        public string YZPZZL_DM {
            get {
                return this.YZPZZL_DMField;
            }
            set {
                this.YZPZZL_DMField = value;
            }
        }
        
        /// <remarks/>
        public string SBYWXTBM {
            get {
                return this.SBYWXTBMField;
            }
            set {
                this.SBYWXTBMField = value;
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
