namespace MelraFen.Model.VirtualModel {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.chinatax.gov.cn/dataspec/")]
    public partial class cwmxList {
        
        private cwmxDTO[] cwmxDTOField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cwmxDTO")]
        public cwmxDTO[] cwmxDTO {
            get {
                return this.cwmxDTOField;
            }
            set {
                this.cwmxDTOField = value;
            }
        }
    }
}
