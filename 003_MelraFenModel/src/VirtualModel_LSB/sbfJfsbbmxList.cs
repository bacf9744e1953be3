namespace MelraFen.Model.VirtualModel_LSB {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class sbfJfsbbmxList {
        
        private sbfJfsbbmxDTO[] sbfJfsbbmxDTOField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sbfJfsbbmxDTO")]
        public sbfJfsbbmxDTO[] sbfJfsbbmxDTO {
            get {
                return this.sbfJfsbbmxDTOField;
            }
            set {
                this.sbfJfsbbmxDTOField = value;
            }
        }
    }
}
