namespace MelraFen.Model.FreeModel {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("SbfLhjyryRcSbYzxxBcResponse")]
    public class SaveContributionResponse : MelraFen.Model.taxDoc {
        
        private string codeField;
        
        private string messageField;
        
        private double ybtfeField;
        
        private string yzpzxhField;
        
        private string sbrqField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("code")]
        public string ResultCode {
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
        [System.Xml.Serialization.XmlElementAttribute("ybtfe")]
        public double PaidTotal {
            get {
                return this.ybtfeField;
            }
            set {
                this.ybtfeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("yzpzxh")]
        public string VoucherSerialNo {
            get {
                return this.yzpzxhField;
            }
            set {
                this.yzpzxhField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbrq")]
        public string DeclarationDate {
            get {
                return this.sbrqField;
            }
            set {
                this.sbrqField = value;
            }
        }
    }
}
