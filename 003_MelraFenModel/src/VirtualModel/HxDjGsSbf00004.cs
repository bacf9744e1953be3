using System;
using System.Xml.Serialization;

namespace MelraFen.Model.VirtualModel
{
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InsuranceRegistrationRequest : taxDoc {
        
        private string djxhField;
        
        private string sbbmField;
        
        public string djxh {
            get {
                return this.djxhField;
            }
            set {
                this.djxhField = value;
            }
        }
        
        public string sbbm {
            get {
                return this.sbbmField;
            }
            set {
                this.sbbmField = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XnhInsuranceItemDto {
        
        private string cbxzIdField;
        
        private string zsxmDmField;
        
        private string zspmDmField;
        
        private string zszmDmField;
        
        private string tcqBmField;
        
        private string tcqMcField;
        
        private string jdxzDmField;
        
        private string jdxzMcField;
        
        private string sqczDmField;
        
        private string sqczMcField;
        
        private string dwcbtslbDmField;
        
        private string dwcbtslbMcField;
        
        private string ksjfyfField;
        
        private string tzjfyfField;
        
        public string cbxzId {
            get {
                return this.cbxzIdField;
            }
            set {
                this.cbxzIdField = value;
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
        
        public string dwcbtslbDm {
            get {
                return this.dwcbtslbDmField;
            }
            set {
                this.dwcbtslbDmField = value;
            }
        }
        
        public string dwcbtslbMc {
            get {
                return this.dwcbtslbMcField;
            }
            set {
                this.dwcbtslbMcField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XnhInsuranceItemList {
        
        private XnhInsuranceItemDto[] cxjmXnhCbxzDTOField;
        
        [System.Xml.Serialization.XmlElementAttribute("cxjmXnhCbxzDTO")]
        public XnhInsuranceItemDto[] cxjmXnhCbxzDTO {
            get {
                return this.cxjmXnhCbxzDTOField;
            }
            set {
                this.cxjmXnhCbxzDTOField = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XnhInsuranceRecordDto {
        
        private string yxbzField;
        
        private string sbjbjgDmField;
        
        private string sbjbjgMcField;
        
        private string sbbmField;
        
        private string xzqhDmField;
        
        private string xzqhMcField;
        
        private string lxrxmField;
        
        private string lxdhhmField;
        
        private string lxdzField;
        
        private string dwcbztDmField;
        
        private string dwcbztMcField;
        
        private string tsdwlbDmField;
        
        private string tsdwlbMcField;
        
        private string djzclxDmField;
        
        private string djzclxMcField;
        
        private XnhInsuranceItemList cxjmXnhCbxzListField;
        
        public string yxbz {
            get {
                return this.yxbzField;
            }
            set {
                this.yxbzField = value;
            }
        }
        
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
        
        public string sbbm {
            get {
                return this.sbbmField;
            }
            set {
                this.sbbmField = value;
            }
        }
        
        public string xzqhDm {
            get {
                return this.xzqhDmField;
            }
            set {
                this.xzqhDmField = value;
            }
        }
        
        public string xzqhMc {
            get {
                return this.xzqhMcField;
            }
            set {
                this.xzqhMcField = value;
            }
        }
        
        public string lxrxm {
            get {
                return this.lxrxmField;
            }
            set {
                this.lxrxmField = value;
            }
        }
        
        public string lxdhhm {
            get {
                return this.lxdhhmField;
            }
            set {
                this.lxdhhmField = value;
            }
        }
        
        public string lxdz {
            get {
                return this.lxdzField;
            }
            set {
                this.lxdzField = value;
            }
        }
        
        public string dwcbztDm {
            get {
                return this.dwcbztDmField;
            }
            set {
                this.dwcbztDmField = value;
            }
        }
        
        public string dwcbztMc {
            get {
                return this.dwcbztMcField;
            }
            set {
                this.dwcbztMcField = value;
            }
        }
        
        public string tsdwlbDm {
            get {
                return this.tsdwlbDmField;
            }
            set {
                this.tsdwlbDmField = value;
            }
        }
        
        public string tsdwlbMc {
            get {
                return this.tsdwlbMcField;
            }
            set {
                this.tsdwlbMcField = value;
            }
        }
        
        public string djzclxDm {
            get {
                return this.djzclxDmField;
            }
            set {
                this.djzclxDmField = value;
            }
        }
        
        public string djzclxMc {
            get {
                return this.djzclxMcField;
            }
            set {
                this.djzclxMcField = value;
            }
        }
        
        public XnhInsuranceItemList cxjmXnhCbxzList {
            get {
                return this.cxjmXnhCbxzListField;
            }
            set {
                this.cxjmXnhCbxzListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XnhInsuranceRecordList {
        
        private XnhInsuranceRecordDto[] cxjmXnhCbxxDTOField;
        
        [System.Xml.Serialization.XmlElementAttribute("cxjmXnhCbxxDTO")]
        public XnhInsuranceRecordDto[] cxjmXnhCbxxDTO {
            get {
                return this.cxjmXnhCbxxDTOField;
            }
            set {
                this.cxjmXnhCbxxDTOField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InsuranceRegistrationResponse : taxDoc {
        
        private string codeField;
        
        private string messageField;
        
        private string djxhField;
        
        private string zgswjgDmField;
        
        private string zgswjgMcField;
        
        private string jfrztDmField;
        
        private XnhInsuranceRecordList cxjmXnhCbxxListField;
        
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
        
        public string djxh {
            get {
                return this.djxhField;
            }
            set {
                this.djxhField = value;
            }
        }
        
        public string zgswjgDm {
            get {
                return this.zgswjgDmField;
            }
            set {
                this.zgswjgDmField = value;
            }
        }
        
        public string zgswjgMc {
            get {
                return this.zgswjgMcField;
            }
            set {
                this.zgswjgMcField = value;
            }
        }
        
        public string jfrztDm {
            get {
                return this.jfrztDmField;
            }
            set {
                this.jfrztDmField = value;
            }
        }
        
        public XnhInsuranceRecordList cxjmXnhCbxxList {
            get {
                return this.cxjmXnhCbxxListField;
            }
            set {
                this.cxjmXnhCbxxListField = value;
            }
        }
    }
}
