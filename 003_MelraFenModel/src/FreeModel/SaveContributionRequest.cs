namespace MelraFen.Model.FreeModel {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("SbfLhjyryRcSbYzxxBcRequest")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class SbfLhjyryRcSbYzxxBcRequest : MelraFen.Model.taxDoc {
        
        private sbfJfsbbZxx sbfJfsbbZxxField;
        
        private sbfJfsbbmxList sbfJfsbbmxListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbfJfsbbZxx")]
        public sbfJfsbbZxx sbfJfsbbZxx {
            get {
                return this.sbfJfsbbZxxField;
            }
            set {
                this.sbfJfsbbZxxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbfJfsbbmxList")]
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
