namespace MelraFen.Model.VirtualModel_LSB {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class sbfJfsbbmxDTO {
        
        private string JFMXXHField;
        
        private string CBRYTSLB_DMField;
        
        private string SBBHField;
        
        private string DJXHField;
        
        private string JFRSBHField;
        
        private string JFRMCField;
        
        private string SBJBJG_DMField;
        
        private string SSSQ_QField;
        
        private string SSSQ_ZField;
        
        private string ZSXM_DMField;
        
        private string ZSPM_DMField;
        
        private string ZSZM_DMField;
        
        private string XZQH_DMField;
        
        private string JDXZ_DMField;
        
        private string SQCZ_DMField;
        
        private double YJFEField;
        
        private string ZGSWKS_DMField;
        
        private string XZLX_DMField;
        
        private string TCQ_BMField;
        
        private string SBHMField;
        
        private string SFZJLX_DMField;
        
        private string SFZJHMField;
        
        private string JFNDField;
        
        /// <remarks/>
        public string JFND {
            get {
                return this.JFNDField;
            }
            set {
                this.JFNDField = value;
            }
        }
        
        /// <remarks/>
        public string JFMXXH {
            get {
                return this.JFMXXHField;
            }
            set {
                this.JFMXXHField = value;
            }
        }
        
        /// <remarks/>
        public string CBRYTSLB_DM {
            get {
                return this.CBRYTSLB_DMField;
            }
            set {
                this.CBRYTSLB_DMField = value;
            }
        }
        
        /// <remarks/>
        public string SBBH {
            get {
                return this.SBBHField;
            }
            set {
                this.SBBHField = value;
            }
        }
        
        /// <remarks/>
        public string DJXH {
            get {
                return this.DJXHField;
            }
            set {
                this.DJXHField = value;
            }
        }
        
        /// <remarks/>
        public string JFRSBH {
            get {
                return this.JFRSBHField;
            }
            set {
                this.JFRSBHField = value;
            }
        }
        
        /// <remarks/>
        public string JFRMC {
            get {
                return this.JFRMCField;
            }
            set {
                this.JFRMCField = value;
            }
        }
        
        /// <remarks/>
        public string SBJBJG_DM {
            get {
                return this.SBJBJG_DMField;
            }
            set {
                this.SBJBJG_DMField = value;
            }
        }
        
        /// <remarks/>
        public string SSSQ_Q {
            get {
                return this.SSSQ_QField;
            }
            set {
                this.SSSQ_QField = value;
            }
        }
        
        /// <remarks/>
        public string SSSQ_Z {
            get {
                return this.SSSQ_ZField;
            }
            set {
                this.SSSQ_ZField = value;
            }
        }
        
        /// <remarks/>
        public string ZSXM_DM {
            get {
                return this.ZSXM_DMField;
            }
            set {
                this.ZSXM_DMField = value;
            }
        }
        
        /// <remarks/>
        public string ZSPM_DM {
            get {
                return this.ZSPM_DMField;
            }
            set {
                this.ZSPM_DMField = value;
            }
        }
        
        /// <remarks/>
        public string ZSZM_DM {
            get {
                return this.ZSZM_DMField;
            }
            set {
                this.ZSZM_DMField = value;
            }
        }
        
        /// <remarks/>
        public string XZQH_DM {
            get {
                return this.XZQH_DMField;
            }
            set {
                this.XZQH_DMField = value;
            }
        }
        
        /// <remarks/>
        public string JDXZ_DM {
            get {
                return this.JDXZ_DMField;
            }
            set {
                this.JDXZ_DMField = value;
            }
        }
        
        /// <remarks/>
        public string SQCZ_DM {
            get {
                return this.SQCZ_DMField;
            }
            set {
                this.SQCZ_DMField = value;
            }
        }
        
        /// <remarks/>
        public double YJFE {
            get {
                return this.YJFEField;
            }
            set {
                this.YJFEField = value;
            }
        }
        
        /// <remarks/>
        public string ZGSWKS_DM {
            get {
                return this.ZGSWKS_DMField;
            }
            set {
                this.ZGSWKS_DMField = value;
            }
        }
        
        /// <remarks/>
        public string XZLX_DM {
            get {
                return this.XZLX_DMField;
            }
            set {
                this.XZLX_DMField = value;
            }
        }
        
        /// <remarks/>
        public string TCQ_BM {
            get {
                return this.TCQ_BMField;
            }
            set {
                this.TCQ_BMField = value;
            }
        }
        
        /// <remarks/>
        public string SBHM {
            get {
                return this.SBHMField;
            }
            set {
                this.SBHMField = value;
            }
        }
        
        /// <remarks/>
        public string SFZJLX_DM {
            get {
                return this.SFZJLX_DMField;
            }
            set {
                this.SFZJLX_DMField = value;
            }
        }
        
        /// <remarks/>
        public string SFZJHM {
            get {
                return this.SFZJHMField;
            }
            set {
                this.SFZJHMField = value;
            }
        }
    }
}
