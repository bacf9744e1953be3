/*
 * Maps an XML reply whose root element is ROOT onto plain classes that XmlSerializer fills. The
 * root object holds ZRR_BZ, the DJ_ZRR person block, the TSJF_JK_CODE and TSJF_JK_MESS pair,
 * SBJKYH and TSJF_RDXX. TSJF_RDXX wraps tsjfDjxxList, which holds the repeated djxx records, so a
 * reader walks ROOT, then TSJF_RDXX, then lhjyDjxxList, then djxx. Every leaf is a string, so
 * codes, amounts and dates arrive as text and any parsing is left to the caller. None of these
 * types sets an XML namespace, so elements are matched by name alone, and the classes hold no
 * logic or shared state.
 */
namespace MelraFen.Model.YLTSJFModel {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("ROOT")]
    public partial class QUERY_TSJFYILIAODJXX_Response {
        /// <summary>
        /// Backing fields only: XmlSerializer works through the public properties, so renaming
        /// these fields has no effect on the XML.
        /// </summary>
        private string zRR_BZ;
        /// <summary>
        /// Stays null when the reply has no DJ_ZRR element, so callers must check it before reading
        /// XM or DJXH.
        /// </summary>
        private DJ_ZRR dJ_ZRR;
        /// <summary>
        /// TSJF_JK_CODE, TSJF_JK_MESS and SBJKYH are kept exactly as received; this model neither
        /// interprets nor validates them.
        /// </summary>
        private string tSJF_JK_CODE;
        private string tSJF_JK_MESS;
        private string sBJKYH;
        /// <summary>
        /// Entry point to the djxx records; this object and each level beneath it can be null when
        /// the reply leaves that element out.
        /// </summary>
        private TSJF_RDXX tSJF_RDXX;

        /// <remarks/>
        public string ZRR_BZ
        {
            // Plain pass-through accessors; XmlSerializer needs both a public get and set to read
            // and write each element.
            get
            {
                return this.zRR_BZ;
            }
            set
            {
                this.zRR_BZ = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DJ_ZRR")]
        public DJ_ZRR DJ_ZRR
        {
            get
            {
                return this.dJ_ZRR;
            }
            set
            {
                this.dJ_ZRR = value;
            }
        }

        /// <remarks/>
        public string TSJF_JK_CODE
        {
            get
            {
                return this.tSJF_JK_CODE;
            }
            set
            {
                this.tSJF_JK_CODE = value;
            }
        }

        /// <remarks/>
        public string TSJF_JK_MESS
        {
            get
            {
                return this.tSJF_JK_MESS;
            }
            set
            {
                this.tSJF_JK_MESS = value;
            }
        }

        /// <remarks/>
        public string SBJKYH
        {
            get
            {
                return this.sBJKYH;
            }
            set
            {
                this.sBJKYH = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TSJF_RDXX")]
        public TSJF_RDXX TSJF_RDXX
        {
            get
            {
                return this.tSJF_RDXX;
            }
            set
            {
                this.tSJF_RDXX = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class DJ_ZRR
    {

        /// <summary>
        /// Person block under ROOT; XM, NSRSBH, SFZJLX_DM, SFZJHM and DJXH bind by property name
        /// because none of them carries an XmlElement attribute. The save request reuses four of
        /// these names but has NSRMC where this block has XM.
        /// </summary>
        private string xM;

        private string nSRSBH;

        private string sFZJLX_DM;

        private string sFZJHM;

        private string dJXH;

        /// <remarks/>
        public string XM
        {
            get
            {
                return this.xM;
            }
            set
            {
                this.xM = value;
            }
        }

        /// <remarks/>
        public string NSRSBH
        {
            get
            {
                return this.nSRSBH;
            }
            set
            {
                this.nSRSBH = value;
            }
        }

        /// <remarks/>
        public string SFZJLX_DM
        {
            get
            {
                return this.sFZJLX_DM;
            }
            set
            {
                this.sFZJLX_DM = value;
            }
        }

        /// <remarks/>
        public string SFZJHM
        {
            get
            {
                return this.sFZJHM;
            }
            set
            {
                this.sFZJHM = value;
            }
        }

        /// <remarks/>
        public string DJXH
        {
            get
            {
                return this.dJXH;
            }
            set
            {
                this.dJXH = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class TSJF_RDXX
    {

        /// <summary>
        /// The property is named lhjyDjxxList but binds to the element tsjfDjxxList through its
        /// XmlElement attribute. Renaming the property keeps the XML mapping intact, but changing
        /// that attribute string would stop the list from being read.
        /// </summary>
        private tsjfDjxxList _lhjyDjxxList;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tsjfDjxxList")]
        public tsjfDjxxList lhjyDjxxList
        {
            get
            {
                return this._lhjyDjxxList;
            }
            set
            {
                this._lhjyDjxxList = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class tsjfDjxxList
    {
        /// <summary>
        /// An XmlElement attribute on an array makes each djxx element a direct child of
        /// tsjfDjxxList, with no extra wrapper element; each one becomes one array entry in
        /// document order.
        /// </summary>
        private djxx[] _djxx;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("djxx")]
        public djxx[] djxx
        {
            get
            {
                return this._djxx;
            }
            set
            {
                this._djxx = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class djxx
    {
        /// <summary>
        /// One djxx record. Every member is a string, including jfjs, jfbl and yjfe, so numbers
        /// keep whatever text format the reply used and must be parsed by the caller.
        /// </summary>
        private string _hdId;
        private string _sjly;
        private string _jhsx;
        private string _zjtzlsh;
        private string _sblsh;
        private string _xxh;
        /// <summary>
        /// Here zgswjgDm and zgswjgMc come before sbjbjgDm and sbjbjgMc; XmlSerializer writes
        /// properties in declaration order, so reordering members changes any serialized output.
        /// </summary>
        private string _zgswjgDm;
        private string _zgswjgMc;
        private string _sbjbjgDm;
        private string _sbjbjgMc;
        private string _lhjysbbm;
        /// <summary>
        /// fkssrqq and fkssqz are matched case-sensitively exactly as spelled, so they must match
        /// the reply's element names letter for letter.
        /// </summary>
        private string _fkssrqq;
        private string _fkssqz;
        private string _zsxmDm;
        private string _zsxmMc;
        private string _zspmDm;
        private string _zspmMc;
        private string _zszmDm;
        private string _zszmMc;
        private string _jfjs;
        private string _jfbl;
        private string _yjfe;
        /// <summary>
        /// sjscrq sits in the same place as hdscrq in PZXXLIST of the save request, but the names
        /// differ. A copy that matches members by name leaves hdscrq unset and needs this value
        /// mapped by hand.
        /// </summary>
        private string _sjscrq;
        private string _zjyxrq;

        /// <remarks/>
        public string hdId
        {
            get
            {
                return this._hdId;
            }
            set
            {
                this._hdId = value;
            }
        }

        /// <remarks/>
        public string sjly
        {
            get
            {
                return this._sjly;
            }
            set
            {
                this._sjly = value;
            }
        }

        /// <remarks/>
        public string jhsx
        {
            get
            {
                return this._jhsx;
            }
            set
            {
                this._jhsx = value;
            }
        }

        /// <remarks/>
        public string zjtzlsh
        {
            get
            {
                return this._zjtzlsh;
            }
            set
            {
                this._zjtzlsh = value;
            }
        }

        /// <remarks/>
        public string sblsh
        {
            get
            {
                return this._sblsh;
            }
            set
            {
                this._sblsh = value;
            }
        }

        /// <remarks/>
        public string xxh
        {
            get
            {
                return this._xxh;
            }
            set
            {
                this._xxh = value;
            }
        }

        /// <remarks/>
        public string zgswjgDm
        {
            get
            {
                return this._zgswjgDm;
            }
            set
            {
                this._zgswjgDm = value;
            }
        }

        /// <remarks/>
        public string zgswjgMc
        {
            get
            {
                return this._zgswjgMc;
            }
            set
            {
                this._zgswjgMc = value;
            }
        }

        /// <remarks/>
        public string sbjbjgDm
        {
            get
            {
                return this._sbjbjgDm;
            }
            set
            {
                this._sbjbjgDm = value;
            }
        }

        /// <remarks/>
        public string sbjbjgMc
        {
            get
            {
                return this._sbjbjgMc;
            }
            set
            {
                this._sbjbjgMc = value;
            }
        }

        /// <remarks/>
        public string lhjysbbm
        {
            get
            {
                return this._lhjysbbm;
            }
            set
            {
                this._lhjysbbm = value;
            }
        }

        /// <remarks/>
        public string fkssrqq
        {
            get
            {
                return this._fkssrqq;
            }
            set
            {
                this._fkssrqq = value;
            }
        }

        /// <remarks/>
        public string fkssqz
        {
            get
            {
                return this._fkssqz;
            }
            set
            {
                this._fkssqz = value;
            }
        }

        /// <remarks/>
        public string zsxmDm
        {
            get
            {
                return this._zsxmDm;
            }
            set
            {
                this._zsxmDm = value;
            }
        }

        /// <remarks/>
        public string zsxmMc
        {
            get
            {
                return this._zsxmMc;
            }
            set
            {
                this._zsxmMc = value;
            }
        }

        /// <remarks/>
        public string zspmDm
        {
            get
            {
                return this._zspmDm;
            }
            set
            {
                this._zspmDm = value;
            }
        }

        /// <remarks/>
        public string zspmMc
        {
            get
            {
                return this._zspmMc;
            }
            set
            {
                this._zspmMc = value;
            }
        }

        /// <remarks/>
        public string zszmDm
        {
            get
            {
                return this._zszmDm;
            }
            set
            {
                this._zszmDm = value;
            }
        }

        /// <remarks/>
        public string zszmMc
        {
            get
            {
                return this._zszmMc;
            }
            set
            {
                this._zszmMc = value;
            }
        }

        /// <remarks/>
        public string jfjs
        {
            get
            {
                return this._jfjs;
            }
            set
            {
                this._jfjs = value;
            }
        }

        /// <remarks/>
        public string jfbl
        {
            get
            {
                return this._jfbl;
            }
            set
            {
                this._jfbl = value;
            }
        }

        /// <remarks/>
        public string yjfe
        {
            get
            {
                return this._yjfe;
            }
            set
            {
                this._yjfe = value;
            }
        }

        /// <remarks/>
        public string sjscrq
        {
            get
            {
                return this._sjscrq;
            }
            set
            {
                this._sjscrq = value;
            }
        }

        /// <remarks/>
        public string zjyxrq
        {
            get
            {
                return this._zjyxrq;
            }
            set
            {
                this._zjyxrq = value;
            }
        }
    }
}
