namespace MelraFen.Model.FreeModel {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("SbfLhjyryRcSbYzxxBcRequest")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class SaveContributionRequest : MelraFen.Model.taxDoc {
        
        private ContributionHeader sbfJfsbbZxxField;
        
        private ContributionDetailList sbfJfsbbmxListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbfJfsbbZxx")]
        public ContributionHeader Header {
            get {
                return this.sbfJfsbbZxxField;
            }
            set {
                this.sbfJfsbbZxxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbfJfsbbmxList")]
        public ContributionDetailList DetailList {
            get {
                return this.sbfJfsbbmxListField;
            }
            set {
                this.sbfJfsbbmxListField = value;
            }
        }
    }
}
