namespace MelraFen.Model
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class taxDoc {
        
        private string bbhField;
        
        private string xmlbhField;
        
        private string xmlmcField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("bbh")]
        public string Version {
            get {
                return this.bbhField;
            }
            set {
                this.bbhField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("xmlbh")]
        public string XmlCode {
            get {
                return this.xmlbhField;
            }
            set {
                this.xmlbhField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("xmlmc")]
        public string XmlName {
            get {
                return this.xmlmcField;
            }
            set {
                this.xmlmcField = value;
            }
        }
    }
}
