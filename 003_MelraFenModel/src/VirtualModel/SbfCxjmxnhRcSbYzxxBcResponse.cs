namespace MelraFen.Model.VirtualModel {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.chinatax.gov.cn/dataspec/")]
    public partial class SbfCxjmxnhRcSbYzxxBcResponse : taxDoc {
        
        private string codeField;
        
        private string messageField;
        
        private double ybtfeField;
        
        private string yzpzxhField;
        
        private string sbrqField;
        
        private cwmxList cwmxListField;
        
        /// <remarks/>
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public double ybtfe {
            get {
                return this.ybtfeField;
            }
            set {
                this.ybtfeField = value;
            }
        }
        
        /// <remarks/>
        public string yzpzxh {
            get {
                return this.yzpzxhField;
            }
            set {
                this.yzpzxhField = value;
            }
        }
        
        /// <remarks/>
        public string sbrq {
            get {
                return this.sbrqField;
            }
            set {
                this.sbrqField = value;
            }
        }
        
        /// <remarks/>
        public cwmxList cwmxList {
            get {
                return this.cwmxListField;
            }
            set {
                this.cwmxListField = value;
            }
        }
    }
}
