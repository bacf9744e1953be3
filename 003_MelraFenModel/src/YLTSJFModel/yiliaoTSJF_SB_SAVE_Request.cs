/*
 * Describes an XML document rooted at ROOT that XmlSerializer writes from a
 * yiliaoTSJF_SB_SAVE_Request. The root carries DJXH, NSRSBH, NSRMC, SFZJLX_DM and SFZJHM, followed
 * by one PZXXLIST element for each array entry, placed directly under ROOT with no wrapper
 * element. PZXXLIST nearly mirrors the djxx record of the query reply in the same namespace, so
 * its entries can be filled from that reply's records. All values are strings, so amounts and
 * dates must already be in the text form the receiver expects before serialization.
 */
namespace MelraFen.Model.YLTSJFModel
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("ROOT")]
    public partial class yiliaoTSJF_SB_SAVE_Request
    {
        
        /// <summary>
        /// Backing fields only. Output names come from the public properties, no namespace is set,
        /// and a property left null is omitted instead of being written as an empty element.
        /// </summary>
        private string dJXH;
        
        private string nSRSBH;
        
        private string nSRMC;
        
        private string sFZJLX_DM;
        
        private string sFZJHM;
        
        /// <summary>
        /// With IsNullable = false, a null array writes no PZXXLIST elements at all. Otherwise each
        /// entry writes one PZXXLIST element after the five string elements, in array order.
        /// </summary>
        private PZXXLIST[] _pZXXLIST;

        /// <remarks/>
        public string DJXH
        {
            // Pass-through accessors; XmlSerializer needs both a public get and set to include
            // each element.
            get
            {
                return this.dJXH;
            }
            set
            {
                this.dJXH = value;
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
        public string NSRMC
        {
            get
            {
                return this.nSRMC;
            }
            set
            {
                this.nSRMC = value;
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
        [System.Xml.Serialization.XmlElementAttribute("PZXXLIST", IsNullable = false)]
        public PZXXLIST[] PZXXLIST
        {
            get
            {
                return this._pZXXLIST;
            }
            set
            {
                this._pZXXLIST = value;
            }
        }
    }
    
    /// <remarks/>

    public partial class PZXXLIST
    {

        /// <summary>
        /// One PZXXLIST entry. XmlSerializer writes its members as child elements in the
        /// declaration order of the properties below and skips any left null.
        /// </summary>
        private string _hdId;

        private string _sjly;

        private string _jhsx;

        private string _zjtzlsh;

        private string _sblsh;

        private string _xxh;

        /// <summary>
        /// sbjbjgDm and sbjbjgMc come before zgswjgDm and zgswjgMc here, the reverse of djxx in the
        /// query reply. The written order follows this class, not the reply.
        /// </summary>
        private string _sbjbjgDm;

        private string _sbjbjgMc;

        private string _zgswjgDm;

        private string _zgswjgMc;

        private string _lhjysbbm;

        /// <summary>
        /// fkssrqq and fkssqz use exactly the same spelling as djxx, so a name-based copy from a
        /// reply record fills them.
        /// </summary>
        private string _fkssrqq;

        private string _fkssqz;

        private string _zsxmDm;

        private string _zsxmMc;

        private string _zspmDm;

        private string _zspmMc;

        private string _zszmDm;

        private string _zszmMc;

        /// <summary>
        /// yjfe, jfjs and jfbl are strings, so the request carries whatever text is assigned, with
        /// no rounding or format check in this class.
        /// </summary>
        private string _yjfe;

        private string _jfjs;

        private string _jfbl;

        /// <summary>
        /// hdscrq takes the place of sjscrq in djxx. A copy from a reply record by member name
        /// leaves it null, and it is then omitted from the request.
        /// </summary>
        private string _hdscrq;

        /// <summary>
        /// zjyxrq is the last child written for each entry because it is the last property
        /// declared.
        /// </summary>
        private string _zjyxrq;

        /// <remarks/>

        public string hdId

        {

            // Plain pass-through accessors with no checks; whatever string is set is written as
            // is.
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

        public string hdscrq

        {

            get

            {

                return this._hdscrq;

            }

            set

            {

                this._hdscrq = value;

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
