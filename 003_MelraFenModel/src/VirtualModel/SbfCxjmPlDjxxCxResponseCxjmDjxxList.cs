namespace MelraFen.Model.VirtualModel {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.chinatax.gov.cn/dataspec/")]
    public partial class SbfCxjmPlDjxxCxResponseCxjmDjxxList {
        
        private RegistrationDto[] cxjmDjxxDTOField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cxjmDjxxDTO")]
        public RegistrationDto[] cxjmDjxxDTO {
            get {
                return this.cxjmDjxxDTOField;
            }
            set {
                this.cxjmDjxxDTOField = value;
            }
        }
    }
}
