using System;
using System.Xml.Serialization;

namespace MelraFen.Model.VirtualModel
{
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BatchRegistrationQueryRequest : taxDoc {
        
        private string djxhField;
        
        private string gxsjField;
        
        private string maxidField;
        
        public string djxh {
            get {
                return this.djxhField;
            }
            set {
                this.djxhField = value;
            }
        }
        
        public string gxsj {
            get {
                return this.gxsjField;
            }
            set {
                this.gxsjField = value;
            }
        }
        
        public string maxid {
            get {
                return this.maxidField;
            }
            set {
                this.maxidField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InsuranceItemDto {
        
        private string idField;
        
        private string zsxmDmField;
        
        private string zspmDmField;
        
        private string zszmDmField;
        
        private string tcqBmField;
        
        private string tcqMcField;
        
        private string jdxzDmField;
        
        private string jdxzMcField;
        
        private string sqczDmField;
        
        private string sqczMcField;
        
        private string cbrytslbDmField;
        
        private string cbrytslbMcField;
        
        private string ksjfyfField;
        
        private string tzjfyfField;
        
        private string yxbzField;
        
        private string gxsjField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string zsxmDm {
            get {
                return this.zsxmDmField;
            }
            set {
                this.zsxmDmField = value;
            }
        }
        
        public string zspmDm {
            get {
                return this.zspmDmField;
            }
            set {
                this.zspmDmField = value;
            }
        }
        
        public string zszmDm {
            get {
                return this.zszmDmField;
            }
            set {
                this.zszmDmField = value;
            }
        }
        
        public string tcqBm {
            get {
                return this.tcqBmField;
            }
            set {
                this.tcqBmField = value;
            }
        }
        
        public string tcqMc {
            get {
                return this.tcqMcField;
            }
            set {
                this.tcqMcField = value;
            }
        }
        
        public string jdxzDm {
            get {
                return this.jdxzDmField;
            }
            set {
                this.jdxzDmField = value;
            }
        }
        
        public string jdxzMc {
            get {
                return this.jdxzMcField;
            }
            set {
                this.jdxzMcField = value;
            }
        }
        
        public string sqczDm {
            get {
                return this.sqczDmField;
            }
            set {
                this.sqczDmField = value;
            }
        }
        
        public string sqczMc {
            get {
                return this.sqczMcField;
            }
            set {
                this.sqczMcField = value;
            }
        }
        
        public string cbrytslbDm {
            get {
                return this.cbrytslbDmField;
            }
            set {
                this.cbrytslbDmField = value;
            }
        }
        
        public string cbrytslbMc {
            get {
                return this.cbrytslbMcField;
            }
            set {
                this.cbrytslbMcField = value;
            }
        }
        
        public string ksjfyf {
            get {
                return this.ksjfyfField;
            }
            set {
                this.ksjfyfField = value;
            }
        }
        
        public string tzjfyf {
            get {
                return this.tzjfyfField;
            }
            set {
                this.tzjfyfField = value;
            }
        }
        
        public string yxbz {
            get {
                return this.yxbzField;
            }
            set {
                this.yxbzField = value;
            }
        }
        
        public string gxsj {
            get {
                return this.gxsjField;
            }
            set {
                this.gxsjField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InsuranceRecordDto {
        
        private string sbjbjgDmField;
        
        private string sbjbjgMcField;
        
        private string rybhField;
        
        private string sbhmField;
        
        private string ssxzqhDmField;
        
        private string ssxzqhMcField;
        
        private string sqczDmField;
        
        private string sqczMcField;
        
        private string gxsjField;
        
        private InsuranceRecordDtoItemList cxjmCbxzListField;
        
        public string sbjbjgDm {
            get {
                return this.sbjbjgDmField;
            }
            set {
                this.sbjbjgDmField = value;
            }
        }
        
        public string sbjbjgMc {
            get {
                return this.sbjbjgMcField;
            }
            set {
                this.sbjbjgMcField = value;
            }
        }
        
        public string rybh {
            get {
                return this.rybhField;
            }
            set {
                this.rybhField = value;
            }
        }
        
        public string sbhm {
            get {
                return this.sbhmField;
            }
            set {
                this.sbhmField = value;
            }
        }
        
        public string ssxzqhDm {
            get {
                return this.ssxzqhDmField;
            }
            set {
                this.ssxzqhDmField = value;
            }
        }
        
        public string ssxzqhMc {
            get {
                return this.ssxzqhMcField;
            }
            set {
                this.ssxzqhMcField = value;
            }
        }
        
        public string sqczDm {
            get {
                return this.sqczDmField;
            }
            set {
                this.sqczDmField = value;
            }
        }
        
        public string sqczMc {
            get {
                return this.sqczMcField;
            }
            set {
                this.sqczMcField = value;
            }
        }
        
        public string gxsj {
            get {
                return this.gxsjField;
            }
            set {
                this.gxsjField = value;
            }
        }
        
        public InsuranceRecordDtoItemList cxjmCbxzList {
            get {
                return this.cxjmCbxzListField;
            }
            set {
                this.cxjmCbxzListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InsuranceRecordDtoItemList {
        
        private InsuranceItemDto[] cxjmCbxzDTOField;
        
        [System.Xml.Serialization.XmlElementAttribute("cxjmCbxzDTO")]
        public InsuranceItemDto[] cxjmCbxzDTO {
            get {
                return this.cxjmCbxzDTOField;
            }
            set {
                this.cxjmCbxzDTOField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RegistrationDto {
        
        private string djxhField;
        
        private string xmField;
        
        private string sfzjlxField;
        
        private string sfzjhmField;
        
        private string gjDmField;
        
        private string csrqField;
        
        private string sexField;
        
        private string jfrsbhField;
        
        private RegistrationDtoRecordList cxjmCbxxListField;
        
        public string djxh {
            get {
                return this.djxhField;
            }
            set {
                this.djxhField = value;
            }
        }
        
        public string xm {
            get {
                return this.xmField;
            }
            set {
                this.xmField = value;
            }
        }
        
        public string sfzjlx {
            get {
                return this.sfzjlxField;
            }
            set {
                this.sfzjlxField = value;
            }
        }
        
        public string sfzjhm {
            get {
                return this.sfzjhmField;
            }
            set {
                this.sfzjhmField = value;
            }
        }
        
        public string gjDm {
            get {
                return this.gjDmField;
            }
            set {
                this.gjDmField = value;
            }
        }
        
        public string csrq {
            get {
                return this.csrqField;
            }
            set {
                this.csrqField = value;
            }
        }
        
        public string sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
            }
        }
        
        public string jfrsbh {
            get {
                return this.jfrsbhField;
            }
            set {
                this.jfrsbhField = value;
            }
        }
        
        public RegistrationDtoRecordList cxjmCbxxList {
            get {
                return this.cxjmCbxxListField;
            }
            set {
                this.cxjmCbxxListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RegistrationDtoRecordList {
        
        private InsuranceRecordDto[] cxjmCbxxDTOField;
        
        [System.Xml.Serialization.XmlElementAttribute("cxjmCbxxDTO")]
        public InsuranceRecordDto[] cxjmCbxxDTO {
            get {
                return this.cxjmCbxxDTOField;
            }
            set {
                this.cxjmCbxxDTOField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SbfCxjmPlDjxxCxResponse : taxDoc {
        
        private string codeField;
        
        private string messageField;
        
        private string gxsjField;
        
        private string maxidField;
        
        private SbfCxjmPlDjxxCxResponseCxjmDjxxList cxjmDjxxListField;
        
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public string gxsj {
            get {
                return this.gxsjField;
            }
            set {
                this.gxsjField = value;
            }
        }
        
        public string maxid {
            get {
                return this.maxidField;
            }
            set {
                this.maxidField = value;
            }
        }
        
        public SbfCxjmPlDjxxCxResponseCxjmDjxxList cxjmDjxxList {
            get {
                return this.cxjmDjxxListField;
            }
            set {
                this.cxjmDjxxListField = value;
            }
        }
    }
}
