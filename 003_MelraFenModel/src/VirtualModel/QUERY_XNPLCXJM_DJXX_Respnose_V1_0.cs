/*
 * Maps a batch registration query reply, read from an XML document with root ROOT, onto nested
 * classes. The root carries status strings, an optional CWMX block of per-person error rows, and
 * an XNPL_DJXX block of registrations. Data runs down three array levels: DJXX registrations
 * inside XNPL_DJXX, CBXX insurance records inside each person's CXJM_CBXX, and CBXZ insurance
 * items inside each record's CXJM_CBXZ. Every array property carries XmlElement, so its entries
 * appear as repeated sibling elements directly inside their wrapper. Properties with a different
 * C# name keep their XML name through XmlElement, and the others use the property name itself.
 */
using System.Xml.Serialization;

namespace MelraFen.Model.VirtualModel
{
    /// <summary>
    /// 普通WS批量Response返回数据模型----查询缴费人编号信息
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("ROOT")]
    [System.SerializableAttribute()]
    public class QUERY_XNPLCXJM_DJXX_Respnose_V1_0
    {
        /// <summary>
        /// 消息序列号唯一性标识
        /// </summary>
        private string _wJXH;
        /// <summary>
        /// 返回数据个数
        /// </summary>
        private string _nUM;
        /// <summary>
        /// 接口调用结果1：成功 9：失败 2：接口调用成功,但校验不通通过，说明原因 6：数据校验通过，但未找到相关数据
        /// </summary>
        private string _jCSJ_JK_CODE;
        /// <summary>
        /// 接口信息
        /// </summary>
        private string _jCSJ_JK_MESS;
        /// <summary>
        /// 没有查询出数据的人员信息(当设置JCSJ_JK_REASON=6时，该标签有值，原样返回所查询的数据)
        /// </summary>
        private string _jCSJ_JK_REASON;
        /// <summary>
        /// 调用状态
        /// </summary>
        private string _jCSJ_SBF_CODE;
        /// <summary>
        /// 调用原因
        /// </summary>
        private string _jCSJ_SBF_MESS;
        /// <summary>
        /// 服务器当前系统时间
        /// </summary>
        private string _gXSJ;
        /// <summary>
        /// 目前被查询表最大的ID
        /// </summary>
        private string _mAXID;
        /// <summary>
        /// 保留字段
        /// </summary>
        private string _fWQSJ;
        /// <summary>
        /// The error details
        /// </summary>
        private ErrorDetailList _cWMX = null;

        /// <summary>
        /// Gets or sets the error details
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CWMX")]
        public ErrorDetailList ErrorDetails
        {
            // XmlSerializer creates this object only when a CWMX element is present, so a reply
            // without errors leaves it null. Check it before reading ROW.
            get
            {
                return this._cWMX;
            }
            set
            {
                this._cWMX = value;
            }
        }
        
        /// <summary>
        /// 消息序列号唯一性标识
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("WJXH")]
        public string SerialNumber
        {
            // The C# name differs from the element name. The XmlElement attribute keeps the
            // element as WJXH, so renaming this property leaves the XML unchanged, but removing
            // the attribute would make the serializer expect an element called SerialNumber.
            get
            {
                return this._wJXH;
            }
            set
            {
                this._wJXH = value;
            }
        }
        
        /// <summary>
        /// 返回数据个数
        /// </summary>
        public string NUM
        {
            // This property has no XmlElement attribute, so its element name is the property name
            // NUM, and renaming the property renames the element. The value is plain text, and
            // nothing in these classes compares it with the number of DJXX entries under
            // Registrations.
            get
            {
                return this._nUM;
            }
            set
            {
                this._nUM = value;
            }
        }
        
        /// <summary>
        /// 接口调用结果1：成功 9：失败 2：接口调用成功,但校验不通通过，说明原因 6：数据校验通过，但未找到相关数据
        /// </summary>
        public string JCSJ_JK_CODE
        {
            // The raw code text is kept. A reply that lacks this element leaves it null, and null
            // matches none of the listed codes, so a caller branching on the code needs a case for
            // it.
            get
            {
                return this._jCSJ_JK_CODE;
            }
            set
            {
                this._jCSJ_JK_CODE = value;
            }
        }
        
        /// <summary>
        /// 接口信息
        /// </summary>
        public string JCSJ_JK_MESS
        {
            get
            {
                return this._jCSJ_JK_MESS;
            }
            set
            {
                this._jCSJ_JK_MESS = value;
            }
        }
        
        /// <summary>
        /// 没有查询出数据的人员信息(当设置JCSJ_JK_REASON=6时，该标签有值，原样返回所查询的数据)
        /// </summary>
        public string JCSJ_JK_REASON
        {
            get
            {
                return this._jCSJ_JK_REASON;
            }
            set
            {
                this._jCSJ_JK_REASON = value;
            }
        }
        
        /// <summary>
        /// 调用状态
        /// </summary>
        public string JCSJ_SBF_CODE
        {
            // This is a second status code beside JCSJ_JK_CODE, held in its own field. The two are
            // independent strings, and nothing here derives one from the other or checks that they
            // agree.
            get
            {
                return this._jCSJ_SBF_CODE;
            }
            set
            {
                this._jCSJ_SBF_CODE = value;
            }
        }
        
        /// <summary>
        /// 调用原因
        /// </summary>
        public string JCSJ_SBF_MESS
        {
            get
            {
                return this._jCSJ_SBF_MESS;
            }
            set
            {
                this._jCSJ_SBF_MESS = value;
            }
        }
        
        /// <summary>
        /// 服务器当前系统时间
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("GXSJ")]
        public string UpdateTime
        {
            // At root level GXSJ maps here. InsuranceRecord and InsuranceItem each bind their own
            // UpdateTime to a GXSJ element as well, and the serializer tells the three apart only
            // by where the element sits in the tree, so each level keeps its own value.
            get
            {
                return this._gXSJ;
            }
            set
            {
                this._gXSJ = value;
            }
        }
        
        /// <summary>
        /// 目前被查询表最大的ID
        /// </summary>
        public string MAXID
        {
            // The element name comes from the property name, as with NUM. Because it is a string,
            // a text comparison puts "9" after "10", so parse it before using it as an ordering
            // value.
            get
            {
                return this._mAXID;
            }
            set
            {
                this._mAXID = value;
            }
        }
        
        /// <summary>
        /// 保留字段
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FWQSJ")]
        public string ServerTime
        {
            // The C# name and the XML name differ here. When tracing this value in a raw reply,
            // search for FWQSJ.
            get
            {
                return this._fWQSJ;
            }
            set
            {
                this._fWQSJ = value;
            }
        }

        /// <summary>
        /// The registrations
        /// </summary>
        private RegistrationList _xNPL_DJXX;
        
        /// <summary>
        /// Gets or sets the registrations
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("XNPL_DJXX")]
        public RegistrationList Registrations
        {
            // This is null when the reply has no XNPL_DJXX element, for example a reply carrying
            // only status or CWMX errors. The people themselves sit one level down in Items. For
            // example, a reply with two DJXX children gives Registrations.Items a length of 2.
            get
            {
                return this._xNPL_DJXX;
            }
            set
            {
                this._xNPL_DJXX = value;
            }
        }
    }

    /// <summary>
    /// RegistrationList
    /// </summary>
    [System.SerializableAttribute()]
    public class RegistrationList
    {
        /// <summary>
        /// The DJXX
        /// </summary>
        private Registration[] _dJXX;
        
        /// <summary>
        /// Gets or sets the items
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DJXX")]
        public Registration[] Items
        {
            // Each DJXX child of XNPL_DJXX becomes one entry, in document order. Because the array
            // is flattened by its XmlElement attribute, the DJXX elements sit directly under
            // XNPL_DJXX, with no extra element around the array.
            get
            {
                return this._dJXX;
            }
            set
            {
                this._dJXX = value;
            }
        }
    }

    /// <summary>
    /// Registration
    /// </summary>
    [System.SerializableAttribute()]
    public class Registration
    {
        /// <summary>
        /// The DJXH
        /// </summary>
        private string _dJXH;
        /// <summary>
        /// The XM
        /// </summary>
        private string _xM;
        /// <summary>
        /// The SFZJLX
        /// </summary>
        private string _sFZJLX;
        /// <summary>
        /// The SFZJHM
        /// </summary>
        private string _sFZJHM;
        /// <summary>
        /// The GJ_DM
        /// </summary>
        private string _gJ_DM;
        /// <summary>
        /// The CSRQ
        /// </summary>
        private string _cSRQ;
        /// <summary>
        /// The XSRBZ
        /// </summary>
        private string _xSRBZ;
        /// <summary>
        /// The SEX
        /// </summary>
        private string _sEX;
        /// <summary>
        /// The JFRSBH
        /// </summary>
        private string _jFRSBH;
        /// <summary>
        /// The GZYXM18BZ
        /// </summary>
        private string _gZYXM18BZ;
        /// <summary>
        /// The CXJM_CBXX
        /// </summary>
        private InsuranceRecordList _cXJM_CBXX;
        
        /// <summary>
        /// Gets or sets the registration number
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DJXH")]
        public string RegistrationNo
        {
            // Registration stores every scalar as a string straight from its element. Identifiers
            // keep any leading zeros, and no value is trimmed or converted by this class.
            get
            {
                return this._dJXH;
            }
            set
            {
                this._dJXH = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("XM")]
        public string Name
        {
            get
            {
                return this._xM;
            }
            set
            {
                this._xM = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the id type
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SFZJLX")]
        public string IdType
        {
            get
            {
                return this._sFZJLX;
            }
            set
            {
                this._sFZJLX = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the id number
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SFZJHM")]
        public string IdNumber
        {
            // ROW.IdNumber in the CWMX block is also bound to SFZJHM. Comparing the two values is
            // the only way these classes offer to relate an error row to a DJXX entry.
            get
            {
                return this._sFZJHM;
            }
            set
            {
                this._sFZJHM = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the country code
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("GJ_DM")]
        public string CountryCode
        {
            get
            {
                return this._gJ_DM;
            }
            set
            {
                this._gJ_DM = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the birth date
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CSRQ")]
        public string BirthDate
        {
            // The birth date arrives as unparsed text, so its format is whatever the reply used.
            // Date checks or age calculations must parse it, and an absent CSRQ leaves it null.
            get
            {
                return this._cSRQ;
            }
            set
            {
                this._cSRQ = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the income flag
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("XSRBZ")]
        public string IsIncomeFlag
        {
            get
            {
                return this._xSRBZ;
            }
            set
            {
                this._xSRBZ = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the gender
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SEX")]
        public string Gender
        {
            get
            {
                return this._sEX;
            }
            set
            {
                this._sEX = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the payer number
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("JFRSBH")]
        public string PayerNo
        {
            get
            {
                return this._jFRSBH;
            }
            set
            {
                this._jFRSBH = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the over-18 flag
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("GZYXM18BZ")]
        public string Over18Flag
        {
            // The flag is a string, not a bool. Its text is copied unchanged, so a test on it must
            // compare strings.
            get
            {
                return this._gZYXM18BZ;
            }
            set
            {
                this._gZYXM18BZ = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the insurance records
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CXJM_CBXX")]
        public InsuranceRecordList InsuranceRecords
        {
            // This reads the CXJM_CBXX wrapper under one DJXX. A person without that element
            // yields null here rather than a wrapper with no records.
            get
            {
                return this._cXJM_CBXX;
            }
            set
            {
                this._cXJM_CBXX = value;
            }
        }
    }

    /// <summary>
    /// InsuranceRecordList
    /// </summary>
    [System.SerializableAttribute()]
    public class InsuranceRecordList
    {

        /// <summary>
        /// This is the backing array for the CBXX children of one CXJM_CBXX wrapper. Entries follow
        /// document order.
        /// </summary>
        private InsuranceRecord[] _cBXX;
        
        /// <summary>
        /// 参保基本信息子集
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CBXX")]
        public InsuranceRecord[] Records
        {
            // The getter hands back the stored array itself, so changing an element of the
            // returned array changes this object.
            get
            {
                return this._cBXX;
            }
            set
            {
                this._cBXX = value;
            }
        }
    }

    /// <summary>
    /// 参保基本信息子集对象类
    /// </summary>
    [System.SerializableAttribute()]
    public class InsuranceRecord
    {
        /// <summary>
        /// 社保经办机构代码
        /// </summary>
        private string _sBJBJG_DM;
        /// <summary>
        /// 社保经办机构名称
        /// </summary>
        private string _sBJBJG_MC;
        /// <summary>
        /// 人员编号
        /// </summary>
        private string _rYBH;
        /// <summary>
        /// 社保号码
        /// </summary>
        private string _sBHM;
        /// <summary>
        /// 所在地
        /// </summary>
        private string _sSXZQH_DM;
        /// <summary>
        /// 所在地中文名称
        /// </summary>
        private string _sSXZQH_MC;
        /// <summary>
        /// 首次参保经办信息
        /// </summary>
        private string _sQCZ_DM;
        /// <summary>
        /// 首次操作人员名称
        /// </summary>
        private string _sQCZ_MC;
        /// <summary>
        /// 更新时间
        /// </summary>
        private string _gXSJ;
        /// <summary>
        /// 参保人员性质
        /// </summary>
        private string _cBRYXZ;
        /// <summary>
        /// This is the third nesting level. Each insurance record holds its own wrapper of CBXZ
        /// items, so one person can have several records, each with several items.
        /// </summary>
        private InsuranceItemList _cXJM_CBXZ;

        /// <summary>
        /// 社保经办机构代码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SBJBJG_DM")]
        public string InsuranceAgencyCode
        {
            // Code and name pairs such as this and InsuranceAgencyName are stored in separate
            // fields. Nothing ties them together, so each holds whatever its own element carried.
            get
            {
                return this._sBJBJG_DM;
            }
            set
            {
                this._sBJBJG_DM = value;
            }
        }

        /// <summary>
        /// 社保经办机构名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SBJBJG_MC")]
        public string InsuranceAgencyName
        {
            get
            {
                return this._sBJBJG_MC;
            }
            set
            {
                this._sBJBJG_MC = value;
            }
        }

        /// <summary>
        /// 人员编号
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RYBH")]
        public string PersonNo
        {
            get
            {
                return this._rYBH;
            }
            set
            {
                this._rYBH = value;
            }
        }

        /// <summary>
        /// 社保号码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SBHM")]
        public string InsuranceNo
        {
            get
            {
                return this._sBHM;
            }
            set
            {
                this._sBHM = value;
            }
        }

        /// <summary>
        /// 所在地
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SSXZQH_DM")]
        public string AdminRegionCode
        {
            get
            {
                return this._sSXZQH_DM;
            }
            set
            {
                this._sSXZQH_DM = value;
            }
        }

        /// <summary>
        /// 所在地中文名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SSXZQH_MC")]
        public string AdminRegionName
        {
            get
            {
                return this._sSXZQH_MC;
            }
            set
            {
                this._sSXZQH_MC = value;
            }
        }

        /// <summary>
        /// 首次参保经办信息
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SQCZ_DM")]
        public string AreaOperationCode
        {
            // This binds to SQCZ_DM, the same element name that InsuranceItem.AreaCode uses one
            // level lower. Which property receives a value depends only on whether the element
            // sits inside CBXX or inside CBXZ.
            get
            {
                return this._sQCZ_DM;
            }
            set
            {
                this._sQCZ_DM = value;
            }
        }

        /// <summary>
        /// 首次操作人员名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SQCZ_MC")]
        public string AreaOperationName
        {
            get
            {
                return this._sQCZ_MC;
            }
            set
            {
                this._sQCZ_MC = value;
            }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("GXSJ")]
        public string UpdateTime
        {
            get
            {
                return this._gXSJ;
            }
            set
            {
                this._gXSJ = value;
            }
        }

        /// <summary>
        /// 参保人员性质
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CBRYXZ")]
        public string InsuredPersonType
        {
            get
            {
                return this._cBRYXZ;
            }
            set
            {
                this._cBRYXZ = value;
            }
        }
        /// <summary>
        ///  参保险种子集
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CXJM_CBXZ")]
        public InsuranceItemList InsuranceItems
        {
            // For example, a CBXX whose CXJM_CBXZ holds two CBXZ children gives
            // InsuranceItems.Items a length of 2. Without a CXJM_CBXZ element, this stays null.
            get
            {
                return this._cXJM_CBXZ;
            }
            set
            {
                this._cXJM_CBXZ = value;
            }
        }
    }

    /// <summary>
    /// 参保险种对象类
    /// </summary>
    [System.SerializableAttribute()]
    public class InsuranceItemList
    {

        /// <summary>
        /// This is the backing array for the CBXZ children of one CXJM_CBXZ wrapper, in document
        /// order.
        /// </summary>
        private InsuranceItem[] _cBXZ;
        
        /// <summary>
        /// 参保险种
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CBXZ")]
        public InsuranceItem[] Items
        {
            // The stored array is returned directly, not copied, so edits through it change this
            // object.
            get
            {
                return this._cBXZ;
            }
            set
            {
                this._cBXZ = value;
            }
        }
    }
    /// <summary>
    /// 参保险种子集
    /// </summary>
    [System.SerializableAttribute()]
    public class InsuranceItem
    {
        /// <summary>
        /// 参保险种ID
        /// </summary>
        private string _cBXZ_ID;
        /// <summary>
        /// 征收项目代码
        /// </summary>
        private string _zSXM_DM;
        /// <summary>
        /// 征收项目中文名称
        /// </summary>
        private string _zSXM_MC;
        /// <summary>
        /// 征收品目代码
        /// </summary>
        private string _zSPM_DM;
        /// <summary>
        /// 征收品目中文名称
        /// </summary>
        private string _zSPM_MC;
        /// <summary>
        /// 征收子目代码
        /// </summary>
        private string _zSZM_DM;
        /// <summary>
        /// 征收子目代码中文名称
        /// </summary>
        private string _zSZM_MC;
        /// <summary>
        /// 统筹区编码
        /// </summary>
        private string _tCQ_BM;
        /// <summary>
        /// 统筹区中文名称
        /// </summary>
        private string _tCQ_MC;
        /// <summary>
        /// 缴费档次代码
        /// </summary>
        private string _jDXZ_DM;
        /// <summary>
        /// 缴费档次中文名称
        /// </summary>
        private string _jDXZ_MC;
        /// <summary>
        /// 首次操作人员代码
        /// </summary>
        private string _sQCZ_DM;
        /// <summary>
        /// 首次操作人员名称
        /// </summary>
        private string _sQCZ_MC;
        /// <summary>
        /// 参保人员特殊类别代码
        /// </summary>
        private string _cBRYTSLB_DM;
        /// <summary>
        /// 参保人员特殊类别名称
        /// </summary>
        private string _cBRYTSLB_MC;
        /// <summary>
        /// 开始缴费年月
        /// </summary>
        private string _kSJFYF;
        /// <summary>
        /// 停止缴费年月
        /// </summary>
        private string _tZJFYF;
        /// <summary>
        /// 有效标识
        /// </summary>
        private string _yXBZ;
        /// <summary>
        /// 更新时间
        /// </summary>
        private string _gXSJ;

        /// <summary>
        /// 参保险种ID
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CBXZ_ID")]
        public string ItemId
        {
            // All nineteen values on InsuranceItem are strings copied verbatim from their
            // elements, including the payment months and the validity flag. This class gives none
            // of them a date, number or flag meaning.
            get
            {
                return this._cBXZ_ID;
            }
            set
            {
                this._cBXZ_ID = value;
            }
        }

        /// <summary>
        /// 征收项目代码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ZSXM_DM")]
        public string ProjectCode
        {
            get
            {
                return this._zSXM_DM;
            }
            set
            {
                this._zSXM_DM = value;
            }
        }

        /// <summary>
        /// 征收项目中文名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ZSXM_MC")]
        public string ProjectName
        {
            get
            {
                return this._zSXM_MC;
            }
            set
            {
                this._zSXM_MC = value;
            }
        }

        /// <summary>
        /// 征收品目代码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ZSPM_DM")]
        public string CategoryCode
        {
            get
            {
                return this._zSPM_DM;
            }
            set
            {
                this._zSPM_DM = value;
            }
        }

        /// <summary>
        /// 征收品目中文名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ZSPM_MC")]
        public string CategoryName
        {
            get
            {
                return this._zSPM_MC;
            }
            set
            {
                this._zSPM_MC = value;
            }
        }

        /// <summary>
        /// 征收子目代码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ZSZM_DM")]
        public string SubCategoryCode
        {
            get
            {
                return this._zSZM_DM;
            }
            set
            {
                this._zSZM_DM = value;
            }
        }

        /// <summary>
        /// 征收子目代码中文名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ZSZM_MC")]
        public string SubCategoryName
        {
            get
            {
                return this._zSZM_MC;
            }
            set
            {
                this._zSZM_MC = value;
            }
        }

        /// <summary>
        /// 统筹区编码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TCQ_BM")]
        public string PoolCode
        {
            // The pool code and PoolName come from separate elements. A reply may fill one and
            // omit the other, which leaves the omitted one null.
            get
            {
                return this._tCQ_BM;
            }
            set
            {
                this._tCQ_BM = value;
            }
        }

        /// <summary>
        /// 统筹区中文名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TCQ_MC")]
        public string PoolName
        {
            get
            {
                return this._tCQ_MC;
            }
            set
            {
                this._tCQ_MC = value;
            }
        }

        /// <summary>
        /// 缴费档次代码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("JDXZ_DM")]
        public string StageCode
        {
            get
            {
                return this._jDXZ_DM;
            }
            set
            {
                this._jDXZ_DM = value;
            }
        }

        /// <summary>
        /// 缴费档次中文名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("JDXZ_MC")]
        public string StageName
        {
            get
            {
                return this._jDXZ_MC;
            }
            set
            {
                this._jDXZ_MC = value;
            }
        }

        /// <summary>
        /// 首次操作人员代码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SQCZ_DM")]
        public string AreaCode
        {
            // This is the item-level counterpart of InsuranceRecord.AreaOperationCode and reads
            // the same SQCZ_DM element name. The two values can differ, because each comes from
            // its own level.
            get
            {
                return this._sQCZ_DM;
            }
            set
            {
                this._sQCZ_DM = value;
            }
        }

        /// <summary>
        /// 首次操作人员名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SQCZ_MC")]
        public string AreaName
        {
            get
            {
                return this._sQCZ_MC;
            }
            set
            {
                this._sQCZ_MC = value;
            }
        }

        /// <summary>
        /// 参保人员特殊类别代码
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CBRYTSLB_DM")]
        public string SpecialPersonCode
        {
            get
            {
                return this._cBRYTSLB_DM;
            }
            set
            {
                this._cBRYTSLB_DM = value;
            }
        }

        /// <summary>
        /// 参保人员特殊类别名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CBRYTSLB_MC")]
        public string SpecialPersonName
        {
            get
            {
                return this._cBRYTSLB_MC;
            }
            set
            {
                this._cBRYTSLB_MC = value;
            }
        }

        /// <summary>
        /// 开始缴费年月
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("KSJFYF")]
        public string StartPaymentMonth
        {
            // The month is kept as text. The setter stores whatever it is given, so a start later
            // than StopPaymentMonth, or a missing stop month, is accepted here without complaint.
            get
            {
                return this._kSJFYF;
            }
            set
            {
                this._kSJFYF = value;
            }
        }

        /// <summary>
        /// 停止缴费年月
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TZJFYF")]
        public string StopPaymentMonth
        {
            get
            {
                return this._tZJFYF;
            }
            set
            {
                this._tZJFYF = value;
            }
        }

        /// <summary>
        /// 有效标识
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("YXBZ")]
        public string ValidFlag
        {
            // The flag is a string, not a bool. An absent YXBZ element leaves it null, which is
            // distinct from any flag text.
            get
            {
                return this._yXBZ;
            }
            set
            {
                this._yXBZ = value;
            }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("GXSJ")]
        public string UpdateTime
        {
            // This is the third GXSJ mapping in the file, holding the update time of one item. It
            // is independent of the record-level and root-level values of the same element name.
            get
            {
                return this._gXSJ;
            }
            set
            {
                this._gXSJ = value;
            }
        }
    }

    /// <summary>
    /// ErrorDetailList
    /// </summary>
    public class ErrorDetailList
    {

        /// <summary>
        /// This is the backing array for the ROW children of CWMX, one entry per ROW element.
        /// </summary>
        private ROW[] _rOW;
        
        /// <summary>
        /// Gets or sets the ROW
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ROW")]
        public ROW[] ROW
        {
            // The property shares its name with its element type, ROW. The XmlElement attribute
            // fixes the element name, so each ROW directly under CWMX becomes one array entry.
            get
            {
                return this._rOW;
            }
            set
            {
                this._rOW = value;
            }
        }
    }

    /// <summary>
    /// ROW
    /// </summary>
    public class ROW
    {

        /// <summary>
        /// This holds the id number the error row refers to, read from SFZJHM, the same element
        /// name that Registration.IdNumber uses under DJXX.
        /// </summary>
        private string _sFZJHM;
        /// <summary>
        /// This holds the reason text for this row, read from CWYY.
        /// </summary>
        private string _cWYY;
        
        /// <summary>
        /// Gets or sets the id number
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SFZJHM")]
        public string IdNumber
        {
            get
            {
                return this._sFZJHM;
            }
            set
            {
                this._sFZJHM = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the error reason
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CWYY")]
        public string ErrorReason
        {
            // The reason is paired with IdNumber only by sitting in the same ROW element. A reply
            // listing one person in two ROW elements produces two entries, and nothing here merges
            // them.
            get
            {
                return this._cWYY;
            }
            set
            {
                this._cWYY = value;
            }
        }
    }
}
