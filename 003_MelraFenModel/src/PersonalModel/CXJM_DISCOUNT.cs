using System;
using System.Xml.Serialization;

namespace MelraFen.Model.PersonalModel
{
    #region c

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sbfJfsbbmxDTO
    {

        private string sbjbjgDmField;

        private string cxjmsbbmField;

        private string jfndField;

        private string zsxmDmField;

        private string zspmDmField;

        private string zszmDmField;

        private double yjfeField;

        [System.Xml.Serialization.XmlElementAttribute("sbjbjgDm")]
        public string sbjbjgDm
        {
            get
            {
                return this.sbjbjgDmField;
            }
            set
            {
                this.sbjbjgDmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cxjmsbbm")]
        public string cxjmsbbm
        {
            get
            {
                return this.cxjmsbbmField;
            }
            set
            {
                this.cxjmsbbmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("jfnd")]
        public string jfnd
        {
            get
            {
                return this.jfndField;
            }
            set
            {
                this.jfndField = value;
            }
        }

        public string zsxmDm
        {
            get
            {
                return this.zsxmDmField;
            }
            set
            {
                this.zsxmDmField = value;
            }
        }

        public string zspmDm
        {
            get
            {
                return this.zspmDmField;
            }
            set
            {
                this.zspmDmField = value;
            }
        }

        public string zszmDm
        {
            get
            {
                return this.zszmDmField;
            }
            set
            {
                this.zszmDmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("yjfe")]
        public double yjfe
        {
            get
            {
                return this.yjfeField;
            }
            set
            {
                this.yjfeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sbfJfsbbmxList
    {

        private sbfJfsbbmxDTO[] sbfJfsbbmxDTOField;

        [System.Xml.Serialization.XmlElementAttribute("sbfJfsbbmxDTO")]
        public sbfJfsbbmxDTO[] sbfJfsbbmxDTO
        {
            get
            {
                return this.sbfJfsbbmxDTOField;
            }
            set
            {
                this.sbfJfsbbmxDTOField = value;
            }
        }
    }



    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("taxML")]
    public class SbfCxjmRcSbYzxxBcRequest : taxDoc
    {

        private string cxjmdjxhField;

        private string jfrlxDmField;

        private string sbfsDmField;

        private string sbsxDmField;

        private string yzpzzlDmField;

        private string bzField;

        private sbfJfsbbmxList sbfJfsbbmxListField;

        [System.Xml.Serialization.XmlElementAttribute("cxjmdjxh")]
        public string RegistrationNo
        {
            get
            {
                return this.cxjmdjxhField;
            }
            set
            {
                this.cxjmdjxhField = value;
            }
        }

        public string jfrlxDm
        {
            get
            {
                return this.jfrlxDmField;
            }
            set
            {
                this.jfrlxDmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("sbfsDm")]
        public string DeclarationMethodCode
        {
            get
            {
                return this.sbfsDmField;
            }
            set
            {
                this.sbfsDmField = value;
            }
        }

        public string sbsxDm
        {
            get
            {
                return this.sbsxDmField;
            }
            set
            {
                this.sbsxDmField = value;
            }
        }

        public string yzpzzlDm
        {
            get
            {
                return this.yzpzzlDmField;
            }
            set
            {
                this.yzpzzlDmField = value;
            }
        }

        public string bz
        {
            get
            {
                return this.bzField;
            }
            set
            {
                this.bzField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("sbfJfsbbmxList")]
        public sbfJfsbbmxList sbfJfsbbmxList
        {
            get
            {
                return this.sbfJfsbbmxListField;
            }
            set
            {
                this.sbfJfsbbmxListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("SbfCxjmRcSbYzxxBcResponse")]
    public class VoucherSaveResponse : taxDoc
    {

        private string codeField;

        private string messageField;

        private double ybtfeField;

        private string yzpzxhField;

        private string sbrqField;

        [System.Xml.Serialization.XmlElementAttribute("code")]
        public string ResultCode
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ybtfe")]
        public double RefundAmount
        {
            get
            {
                return this.ybtfeField;
            }
            set
            {
                this.ybtfeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("yzpzxh")]
        public string VoucherNo
        {
            get
            {
                return this.yzpzxhField;
            }
            set
            {
                this.yzpzxhField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("sbrq")]
        public string DeclarationDate
        {
            get
            {
                return this.sbrqField;
            }
            set
            {
                this.sbrqField = value;
            }
        }
    }


    #endregion


}
