/*
 * Plain data classes that XmlSerializer maps to and from XML replies whose root element is named
 * ROOT. The labour-employment registration reply has two shapes. QUERY_LHJYDJXX_Response holds
 * person, social-insurance, registration and CSXX blocks, and its registration data goes down
 * through three list wrappers: djxx, then lhjyCbxx, then lhjyCbxz. The LHJY.Respnose namespace
 * models the V1_0 shape, which has upper-case names and one CBXX per registration block.
 * QUERY_SBF_XTCS_Request carries three query keys and a slot for the parsed
 * QUERY_SBF_XTCS_Response, whose SXX and DCXX arrays hold repeated rows. Every leaf value stays a
 * string, so callers parse numbers and dates themselves.
 */
using System;

namespace MelraFen.Model.PeopleModel
{

    /// <summary>
    /// 劳动就业登记查询响应得到
    /// </summary>
    [Serializable, System.Xml.Serialization.XmlRoot("ROOT")]
    public class QUERY_LHJYDJXX_Response
    {
        /// <summary>
        /// 当前业务登记获取个人基础信息
        /// </summary>
        private string zRR_BZ;
        /// <summary>
        /// 作用 当前业务个人基础信息
        /// </summary>
        [System.Xml.Serialization.XmlElement("DJ_ZRR")]
        public DJ_ZRR DJ_ZRR
        {
            // If the reply has no DJ_ZRR element, this stays null after deserialization, so check
            // it before reading XM or the other identity fields.
            get { return dJ_ZRR; }
            set { dJ_ZRR = value; }
        }
        private DJ_ZRR dJ_ZRR;
        /// <summary>
        /// 当前业务社保登记获取个人基础信息
        /// </summary>
        private string sBDJ_BZ;
        /// <summary>
        /// 当前业务社保登记处理结构代码
        /// </summary>
        private string sBDJ_SBF_CODE;
        /// <summary>
        /// 当前业务社保登记处理结构信息
        /// </summary>
        private string sBDJ_SBF_MESS;
        /// <summary>
        /// 作用 当前业务社保登记信息
        /// </summary>
        [System.Xml.Serialization.XmlElement("DJ_SBF")]
        public DJ_SBF DJ_SBF
        {
            // Bound to the nine-property DJ_SBF of this namespace. XmlSerializer ignores child
            // elements with no matching property by default, so names used only by the other
            // DJ_SBF are dropped silently rather than raising an error.
            get { return dJ_SBF; }
            set { dJ_SBF = value; }
        }
        private DJ_SBF dJ_SBF;
        /// <summary>
        /// 当前业务获取劳动就业登记标志
        /// </summary>
        private string lHJY_BZ;
        /// <summary>
        /// 当前业务查询处理结果代码
        /// </summary>
        private string lHJY_JK_CODE;
        /// <summary>
        /// 当前业务查询处理结果信息
        /// </summary>
        private string lHJY_JK_MESS;
        /// <summary>
        /// 当前业务查询失败原因
        /// </summary>
        private string lHJY_JK_REASON;
        /// <summary>
        /// 当前业务劳动就业管理处理结构代码
        /// </summary>
        private string lHJY_SBF_CODE;
        /// <summary>
        /// 当前业务劳动就业管理处理结构信息
        /// </summary>
        private string lHJY_SBF_MESS;
        /// <summary>
        /// 作用 当前业务劳动就业登记信息
        /// </summary>
        [System.Xml.Serialization.XmlElement("LHJY_RDXX")]
        public LHJY_RDXX LHJY_RDXX
        {
            // Start of the nested registration path
            // LHJY_RDXX.lhjyDjxxList.djxx[i].lhjyCbxxList.lhjyCbxx[j].lhjyCbxzList.lhjyCbxz[k].
            // Any level can be null when its element is missing, so walk it with a null check at
            // each step.
            get { return lHJY_RDXX; }
            set { lHJY_RDXX = value; }
        }
        private LHJY_RDXX lHJY_RDXX;
        /// <summary>
        /// 作用 当前业务参保信息
        /// </summary>
        [System.Xml.Serialization.XmlElement("CSXX")]
        public CSXX CSXX
        {
            // Maps the CSXX element to the CSXX class further down, which has sixteen string
            // properties.
            get { return cSXX; }
            set { cSXX = value; }
        }
        private CSXX cSXX;

        /// <summary>
        /// 当前业务登记获取个人基础信息
        /// </summary>
        public string ZRR_BZ
        {
            // This string property and the ones after it have no XmlElement attribute, so each
            // binds to the element whose name matches the property name exactly, case included. A
            // missing element leaves null, while an empty element such as <ZRR_BZ/> gives an empty
            // string.
            get { return zRR_BZ; }
            set { zRR_BZ = value; }
        }

        /// <summary>
        /// 当前业务登记获取个人基础信息
        /// </summary>
        public string SBDJ_BZ
        {
            get { return sBDJ_BZ; }
            set { sBDJ_BZ = value; }
        }

        /// <summary>
        /// 当前业务社保登记处理结构代码
        /// </summary>
        public string SBDJ_SBF_CODE
        {
            // The code and message are separate elements read independently. Nothing here requires
            // both to be present or keeps them consistent.
            get { return sBDJ_SBF_CODE; }
            set { sBDJ_SBF_CODE = value; }
        }

        /// <summary>
        /// 当前业务社保登记处理结构信息
        /// </summary>
        public string SBDJ_SBF_MESS
        {
            get { return sBDJ_SBF_MESS; }
            set { sBDJ_SBF_MESS = value; }
        }

        /// <summary>
        /// 当前业务获取劳动就业登记标志
        /// </summary>
        public string LHJY_BZ
        {
            get { return lHJY_BZ; }
            set { lHJY_BZ = value; }
        }

        /// <summary>
        /// 当前业务查询处理结果代码
        /// </summary>
        public string LHJY_JK_CODE
        {
            // The result code stays text. Deciding which values mean success is left to callers,
            // and they must handle both null (element absent) and empty (element present but
            // empty).
            get { return lHJY_JK_CODE; }
            set { lHJY_JK_CODE = value; }
        }

        /// <summary>
        /// 当前业务查询处理结果信息
        /// </summary>
        public string LHJY_JK_MESS
        {
            get { return lHJY_JK_MESS; }
            set { lHJY_JK_MESS = value; }
        }

        /// <summary>
        /// 当前业务查询失败原因
        /// </summary>
        public string LHJY_JK_REASON
        {
            // Filled only if the reply carries an LHJY_JK_REASON element. Otherwise it remains
            // null.
            get { return lHJY_JK_REASON; }
            set { lHJY_JK_REASON = value; }
        }

        /// <summary>
        /// 当前业务劳动就业管理处理结构代码
        /// </summary>
        public string LHJY_SBF_CODE
        {
            get { return lHJY_SBF_CODE; }
            set { lHJY_SBF_CODE = value; }
        }

        /// <summary>
        /// 当前业务劳动就业管理处理结构信息
        /// </summary>
        public string LHJY_SBF_MESS
        {
            get { return lHJY_SBF_MESS; }
            set { lHJY_SBF_MESS = value; }
        }
    }
    /// <summary>
    /// Person identity block. The Serializable attribute affects runtime serialization only;
    /// XmlSerializer ignores it and works from the public read-write properties and the implicit
    /// parameterless constructor. The LHJY.Respnose namespace has another DJ_ZRR with the same four
    /// properties.
    /// </summary>
    [Serializable]
    public class DJ_ZRR
    {
        /// <summary>
        /// 姓名
        /// </summary>
        private string xM;
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        private string nSRSBH;
        /// <summary>
        /// 身份证件类型代码
        /// </summary>
        private string sFZJLX_DM;
        /// <summary>
        /// 身份证件号码
        /// </summary>
        private string sFZJHM;

        /// <summary>
        /// 姓名
        /// </summary>
        public string XM
        {
            get { return xM; }
            set { xM = value; }
        }

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string NSRSBH
        {
            get { return nSRSBH; }
            set { nSRSBH = value; }
        }

        /// <summary>
        /// 身份证件类型代码
        /// </summary>
        public string SFZJLX_DM
        {
            // The type code and the number are stored side by side as plain strings, with no check
            // tying one to the other.
            get { return sFZJLX_DM; }
            set { sFZJLX_DM = value; }
        }

        /// <summary>
        /// 身份证件号码
        /// </summary>
        public string SFZJHM
        {
            get { return sFZJHM; }
            set { sFZJHM = value; }
        }
    }


    /// <summary>
    /// A class with the same name exists in MelraFen.Model.PeopleModel.LHJY.Respnose with a
    /// different field set. The using directives decide which one a caller gets.
    /// </summary>
    [Serializable]
    public class DJ_SBF
    {
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        private string nSRSBH;
        /// <summary>
        /// 登记序号
        /// </summary>
        private string dJXH;
        /// <summary>
        /// 社保登记号
        /// </summary>
        private string sBDJXH;
        /// <summary>
        /// 主管税务机关代码
        /// </summary>
        private string zGSWSKFJ_DM;
        /// <summary>
        /// 联系电话
        /// </summary>
        private string lXDH;
        /// <summary>
        /// 经常地址
        /// </summary>
        private string jZDZ;
        /// <summary>
        /// 职业代码
        /// </summary>
        private string zY_DM;
        /// <summary>
        /// 户籍地址
        /// </summary>
        private string hJDZ;
        /// <summary>
        /// 国家和地区代码
        /// </summary>
        private string gJHDQSZ_DM;

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string NSRSBH
        {
            // Every property in this class passes values straight through: get returns the field
            // and set stores the value, with no trimming, format check or default.
            get { return nSRSBH; }
            set { nSRSBH = value; }
        }

        /// <summary>
        /// 登记序号
        /// </summary>
        public string DJXH
        {
            get { return dJXH; }
            set { dJXH = value; }
        }

        /// <summary>
        /// 社保登记号
        /// </summary>
        public string SBDJXH
        {
            get { return sBDJXH; }
            set { sBDJXH = value; }
        }

        /// <summary>
        /// 主管税务机关代码
        /// </summary>
        public string ZGSWSKFJ_DM
        {
            get { return zGSWSKFJ_DM; }
            set { zGSWSKFJ_DM = value; }
        }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string LXDH
        {
            get { return lXDH; }
            set { lXDH = value; }
        }

        /// <summary>
        /// 经常地址
        /// </summary>
        public string JZDZ
        {
            get { return jZDZ; }
            set { jZDZ = value; }
        }

        /// <summary>
        /// 职业代码
        /// </summary>
        public string ZY_DM
        {
            get { return zY_DM; }
            set { zY_DM = value; }
        }

        /// <summary>
        /// 户籍地址
        /// </summary>
        public string HJDZ
        {
            get { return hJDZ; }
            set { hJDZ = value; }
        }

        /// <summary>
        /// 国家和地区代码
        /// </summary>
        public string GJHDQSZ_DM
        {
            get { return gJHDQSZ_DM; }
            set { gJHDQSZ_DM = value; }
        }
    }


    /// <summary>
    /// First level of the lower-camel registration tree. It holds one lhjyDjxxList wrapper, and the
    /// entries themselves sit in that wrapper's djxx array.
    /// </summary>
    [Serializable]
    public class LHJY_RDXX
    {
        private lhjyDjxxList _lhjyDjxxList;
        /// <summary>
        /// XML names are case sensitive, so the child must be spelled lhjyDjxxList exactly. A
        /// differently cased name would not bind and this property would stay null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("lhjyDjxxList")]
        public lhjyDjxxList lhjyDjxxList
        {
            get { return this._lhjyDjxxList; }
            set { this._lhjyDjxxList = value; }
        }
    }

    /// <summary>
    /// Exists only to hold the repeated djxx elements under one lhjyDjxxList element.
    /// </summary>
    [Serializable]
    public class lhjyDjxxList
    {
        private djxx[] _djxx;
        /// <summary>
        /// XmlElement on an array makes each djxx child a separate array entry, with no inner
        /// wrapper element. For example, three djxx children give an array of length 3. If there
        /// are none, the array can be left null, so guard before looping.
        /// </summary>
        [System.Xml.Serialization.XmlElement("djxx")]
        public djxx[] djxx
        {
            get { return this._djxx; }
            set { this._djxx = value; }
        }
    }

    /// <summary>
    /// One registration entry: five string properties plus the second-level lhjyCbxxList.
    /// </summary>
    [Serializable]
    public class djxx
    {
        private string _zgswjgDm;
        private string _zgswjgMc;
        private string _zgswksDm;
        private string _zgswksMc;
        private string _jfrztDm;
        private lhjyCbxxList _lhjyCbxxList;

        /// <summary>
        /// Unattributed properties here bind by their lower-camel names. The XML must say zgswjgDm,
        /// and the upper-case ZGSWJG_DM used by the V1_0 LHJY_RDXX would not fill it.
        /// </summary>
        public string zgswjgDm
        {
            get { return this._zgswjgDm; }
            set { this._zgswjgDm = value; }
        }

        public string zgswjgMc
        {
            get { return this._zgswjgMc; }
            set { this._zgswjgMc = value; }
        }

        public string zgswksDm
        {
            get { return this._zgswksDm; }
            set { this._zgswksDm = value; }
        }

        /// <summary>
        /// The XML element name is set by the XmlElement attribute, so this property reads the
        /// zgswksMc element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("zgswksMc")]
        public string zgswksMc1
        {
            get { return this._zgswksMc; }
            set { this._zgswksMc = value; }
        }

        /// <summary>
        /// Kept as the raw code string. No mapping to a name or enum happens here.
        /// </summary>
        public string jfrztDm
        {
            get { return this._jfrztDm; }
            set { this._jfrztDm = value; }
        }

        /// <summary>
        /// Second nesting level. Reaching one record goes djxx.lhjyCbxxList.lhjyCbxx[i], and both
        /// the wrapper and the array can be null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("lhjyCbxxList")]
        public lhjyCbxxList lhjyCbxxList
        {
            get { return this._lhjyCbxxList; }
            set { this._lhjyCbxxList = value; }
        }
    }

    /// <summary>
    /// Wrapper holding only the repeated lhjyCbxx elements.
    /// </summary>
    [Serializable]
    public class lhjyCbxxList
    {
        private lhjyCbxx[] _lhjyCbxx;
        /// <summary>
        /// Each lhjyCbxx child becomes one array entry in document order, directly under
        /// lhjyCbxxList.
        /// </summary>
        [System.Xml.Serialization.XmlElement("lhjyCbxx")]
        public lhjyCbxx[] lhjyCbxx
        {
            get { return this._lhjyCbxx; }
            set { this._lhjyCbxx = value; }
        }
    }

    /// <summary>
    /// One record with eleven string properties and the third-level lhjyCbxzList. Every value, csrq
    /// included, stays raw text, so any date or code parsing belongs to the caller.
    /// </summary>
    [Serializable]
    public class lhjyCbxx
    {
        private string _yxbz;
        private string _sbjbjgDm;
        private string _sbjbjgMc;
        private string _lhjysbbm;
        private string _sbhm;
        private string _sex;
        private string _csrq;
        private string _hjlx;
        private string _hjlxMc;
        private string _txdz;
        private string _lxdhHm;
        private lhjyCbxzList _lhjyCbxzList;

        public string yxbz
        {
            get { return this._yxbz; }
            set { this._yxbz = value; }
        }

        public string sbjbjgDm
        {
            get { return this._sbjbjgDm; }
            set { this._sbjbjgDm = value; }
        }

        public string sbjbjgMc
        {
            get { return this._sbjbjgMc; }
            set { this._sbjbjgMc = value; }
        }

        public string lhjysbbm
        {
            get { return this._lhjysbbm; }
            set { this._lhjysbbm = value; }
        }

        public string sbhm
        {
            get { return this._sbhm; }
            set { this._sbhm = value; }
        }

        /// <summary>
        /// Element name is the lowercase sex. The value is stored as given, with no normalization.
        /// </summary>
        public string sex
        {
            get { return this._sex; }
            set { this._sex = value; }
        }

        public string csrq
        {
            get { return this._csrq; }
            set { this._csrq = value; }
        }

        public string hjlx
        {
            get { return this._hjlx; }
            set { this._hjlx = value; }
        }

        public string hjlxMc
        {
            get { return this._hjlxMc; }
            set { this._hjlxMc = value; }
        }

        public string txdz
        {
            get { return this._txdz; }
            set { this._txdz = value; }
        }

        public string lxdhHm
        {
            get { return this._lxdhHm; }
            set { this._lxdhHm = value; }
        }

        /// <summary>
        /// Third nesting level. The path continues through lhjyCbxzList to its lhjyCbxz array,
        /// which can also be null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("lhjyCbxzList")]
        public lhjyCbxzList lhjyCbxzList
        {
            get { return this._lhjyCbxzList; }
            set { this._lhjyCbxzList = value; }
        }
    }

    /// <summary>
    /// Wrapper holding only the repeated lhjyCbxz elements.
    /// </summary>
    [Serializable]
    public class lhjyCbxzList
    {
        private lhjyCbxz[] _lhjyCbxz;
        /// <summary>
        /// Inline array, as with djxx and lhjyCbxx. Two lhjyCbxz children under one lhjyCbxzList
        /// give an array of length 2.
        /// </summary>
        [System.Xml.Serialization.XmlElement("lhjyCbxz")]
        public lhjyCbxz[] lhjyCbxz
        {
            get { return this._lhjyCbxz; }
            set { this._lhjyCbxz = value; }
        }
    }

    /// <summary>
    /// Nineteen string properties. The first fifteen use lower-camel element names and the last
    /// four use upper-case ones (YBRY_BJYF, YBRY_ZCYF, RYLB, JFBL), so one lhjyCbxz element mixes
    /// both casings.
    /// </summary>
    [Serializable]
    public class lhjyCbxz
    {
        private string _zsxmMc;
        private string _zspmMc;
        private string _zszmMc;
        private string _cbxzId;
        private string _zsxmDm;
        private string _zspmDm;
        private string _zszmDm;
        private string _tcqBm;
        private string _tcqMc;
        private string _rycbztDm;
        private string _rycbztMc;
        private string _rytsLb;
        private string _rytslbMc;
        private string _ksjfyf;
        private string _tzjfyf;
        /// <summary>
        /// These four backing fields follow the class's other naming style. That does not matter to
        /// XmlSerializer, which reads only the public property names.
        /// </summary>
        private string yBRY_BJYF;
        private string yBRY_ZCYF;
        private string rYLB;
        private string jFBL;

        public string zsxmMc
        {
            get { return this._zsxmMc; }
            set { this._zsxmMc = value; }
        }

        public string zspmMc
        {
            get { return this._zspmMc; }
            set { this._zspmMc = value; }
        }

        public string zszmMc
        {
            get { return this._zszmMc; }
            set { this._zszmMc = value; }
        }

        public string cbxzId
        {
            get { return this._cbxzId; }
            set { this._cbxzId = value; }
        }

        public string zsxmDm
        {
            get { return this._zsxmDm; }
            set { this._zsxmDm = value; }
        }

        public string zspmDm
        {
            get { return this._zspmDm; }
            set { this._zspmDm = value; }
        }

        public string zszmDm
        {
            get { return this._zszmDm; }
            set { this._zszmDm = value; }
        }

        public string tcqBm
        {
            get { return this._tcqBm; }
            set { this._tcqBm = value; }
        }

        public string tcqMc
        {
            get { return this._tcqMc; }
            set { this._tcqMc = value; }
        }

        public string rycbztDm
        {
            get { return this._rycbztDm; }
            set { this._rycbztDm = value; }
        }

        public string rycbztMc
        {
            get { return this._rycbztMc; }
            set { this._rycbztMc = value; }
        }

        public string rytsLb
        {
            get { return this._rytsLb; }
            set { this._rytsLb = value; }
        }

        public string rytslbMc
        {
            get { return this._rytslbMc; }
            set { this._rytslbMc = value; }
        }

        public string ksjfyf
        {
            get { return this._ksjfyf; }
            set { this._ksjfyf = value; }
        }

        public string tzjfyf
        {
            get { return this._tzjfyf; }
            set { this._tzjfyf = value; }
        }

        /// <summary>
        /// The element name is YBRY_BJYF in capitals, because with no attribute the property name
        /// is used exactly.
        /// </summary>
        public string YBRY_BJYF
        {
            get { return this.yBRY_BJYF; }
            set { this.yBRY_BJYF = value; }
        }

        public string YBRY_ZCYF
        {
            get { return this.yBRY_ZCYF; }
            set { this.yBRY_ZCYF = value; }
        }

        public string RYLB
        {
            get { return this.rYLB; }
            set { this.rYLB = value; }
        }

        /// <summary>
        /// JFBL is kept as text. Parsing it as a number depends on the culture used, so
        /// culture-sensitive parsing can misread a decimal point.
        /// </summary>
        public string JFBL
        {
            get { return this.jFBL; }
            set { this.jFBL = value; }
        }
    }

    /// <summary>
    /// Block of sixteen string properties, each bound by exact property name. The four Y_-prefixed
    /// names are separate elements from their unprefixed namesakes, so filling YBRY_YLAOBXJS_SX
    /// never fills Y_YBRY_YLAOBXJS_SX.
    /// </summary>
    [Serializable]
    public class CSXX
    {
        private string sBJKYH;
        private string rYLB;
        private string yBRY_YLAOBXJS_SX;
        private string yBRY_YLAOBXJS_XX;
        private string yBRY_YLBXJS_XX;
        private string yBRY_YLBXDE;
        private string yBRY_YLBXDE_JD;
        private string bTRY_BXJS_XX;
        private string bTRY_YLBXDE;
        private string bTRY_YLBXDE_JD;
        private string xJRQ;
        private string tZYF;
        private string y_YBRY_YLAOBXJS_SX;
        private string y_YBRY_YLAOBXJS_XX;
        private string y_YBRY_YLBXJS_XX;
        private string y_BTRY_BXJS_XX;

        public string SBJKYH
        {
            get { return this.sBJKYH; }
            set { this.sBJKYH = value; }
        }

        public string RYLB
        {
            get { return this.rYLB; }
            set { this.rYLB = value; }
        }

        /// <summary>
        /// 应保人员养老保险缴费上限
        /// </summary>
        public string YBRY_YLAOBXJS_SX
        {
            get { return this.yBRY_YLAOBXJS_SX; }
            set { this.yBRY_YLAOBXJS_SX = value; }
        }

        public string YBRY_YLAOBXJS_XX
        {
            get { return this.yBRY_YLAOBXJS_XX; }
            set { this.yBRY_YLAOBXJS_XX = value; }
        }

        public string YBRY_YLBXJS_XX
        {
            get { return this.yBRY_YLBXJS_XX; }
            set { this.yBRY_YLBXJS_XX = value; }
        }

        public string YBRY_YLBXDE
        {
            get { return this.yBRY_YLBXDE; }
            set { this.yBRY_YLBXDE = value; }
        }

        public string YBRY_YLBXDE_JD
        {
            get { return this.yBRY_YLBXDE_JD; }
            set { this.yBRY_YLBXDE_JD = value; }
        }

        public string BTRY_BXJS_XX
        {
            get { return this.bTRY_BXJS_XX; }
            set { this.bTRY_BXJS_XX = value; }
        }

        public string BTRY_YLBXDE
        {
            get { return this.bTRY_YLBXDE; }
            set { this.bTRY_YLBXDE = value; }
        }

        public string BTRY_YLBXDE_JD
        {
            get { return this.bTRY_YLBXDE_JD; }
            set { this.bTRY_YLBXDE_JD = value; }
        }

        public string XJRQ
        {
            get { return this.xJRQ; }
            set { this.xJRQ = value; }
        }

        public string TZYF
        {
            get { return this.tZYF; }
            set { this.tZYF = value; }
        }

        /// <summary>
        /// Reads only the element spelled Y_YBRY_YLAOBXJS_SX and is independent of the unprefixed
        /// property above.
        /// </summary>
        public string Y_YBRY_YLAOBXJS_SX
        {
            get { return this.y_YBRY_YLAOBXJS_SX; }
            set { this.y_YBRY_YLAOBXJS_SX = value; }
        }

        public string Y_YBRY_YLAOBXJS_XX
        {
            get { return this.y_YBRY_YLAOBXJS_XX; }
            set { this.y_YBRY_YLAOBXJS_XX = value; }
        }

        public string Y_YBRY_YLBXJS_XX
        {
            get { return this.y_YBRY_YLBXJS_XX; }
            set { this.y_YBRY_YLBXJS_XX = value; }
        }

        public string Y_BTRY_BXJS_XX
        {
            get { return this.y_BTRY_BXJS_XX; }
            set { this.y_BTRY_BXJS_XX = value; }
        }
    }
}

namespace MelraFen.Model.PeopleModel.LHJY.Respnose
{
    /// <summary>
    /// These classes share names with the ones in MelraFen.Model.PeopleModel but have their own
    /// layout. The namespace chosen at the call site decides which XML shape is expected.
    /// </summary>
    [Serializable]
    public class DJ_NSR
    {
        /// <summary>
        /// Two-string block, NSRSBH and NSRMC, bound by exact property names like the rest of this
        /// namespace.
        /// </summary>
        private string _nSRSBH;
        private string _nSRMC;
        public string NSRSBH
        {
            get { return this._nSRSBH; }
            set { this._nSRSBH = value; }
        }
        public string NSRMC
        {
            get { return this._nSRMC; }
            set { this._nSRMC = value; }
        }
    }

    /// <summary>
    /// Has the same four properties as MelraFen.Model.PeopleModel.DJ_ZRR but is a separate type. An
    /// instance of one cannot be assigned where the other is expected, so moving data between the
    /// shapes means copying property by property.
    /// </summary>
    [Serializable]
    public class DJ_ZRR
    {
        private string _xM;
        private string _nSRSBH;
        private string _sFZJLX_DM;
        private string _sFZJHM;
        public string XM
        {
            get { return this._xM; }
            set { this._xM = value; }
        }
        public string NSRSBH
        {
            get { return this._nSRSBH; }
            set { this._nSRSBH = value; }
        }
        public string SFZJLX_DM
        {
            get { return this._sFZJLX_DM; }
            set { this._sFZJLX_DM = value; }
        }
        public string SFZJHM
        {
            get { return this._sFZJHM; }
            set { this._sFZJHM = value; }
        }
    }

    /// <summary>
    /// Fifteen-string DJ_SBF. It shares eight element names with the other namespace's DJ_SBF,
    /// lacks SBDJXH, and adds ZRR_DAH, SFZJLX_DM, SFZJHM, XM, SFYZZT, M60BZ and SBJKYH.
    /// </summary>
    [Serializable]
    public class DJ_SBF
    {
        private string _nSRSBH;
        private string _dJXH;
        private string _zRR_DAH;
        private string _sFZJLX_DM;
        private string _sFZJHM;
        private string _xM;
        private string _zY_DM;
        private string _lXDH;
        private string _jZDZ;
        private string _hJDZ;
        private string _gJHDQSZ_DM;
        private string _sFYZZT;
        private string _zGSWSKFJ_DM;
        private string _m60BZ;
        private string _sBJKYH;
        public string NSRSBH
        {
            get { return this._nSRSBH; }
            set { this._nSRSBH = value; }
        }
        public string DJXH
        {
            get { return this._dJXH; }
            set { this._dJXH = value; }
        }
        public string ZRR_DAH
        {
            get { return this._zRR_DAH; }
            set { this._zRR_DAH = value; }
        }
        public string SFZJLX_DM
        {
            get { return this._sFZJLX_DM; }
            set { this._sFZJLX_DM = value; }
        }
        public string SFZJHM
        {
            get { return this._sFZJHM; }
            set { this._sFZJHM = value; }
        }
        public string XM
        {
            get { return this._xM; }
            set { this._xM = value; }
        }
        public string ZY_DM
        {
            get { return this._zY_DM; }
            set { this._zY_DM = value; }
        }
        public string LXDH
        {
            get { return this._lXDH; }
            set { this._lXDH = value; }
        }
        public string JZDZ
        {
            get { return this._jZDZ; }
            set { this._jZDZ = value; }
        }
        public string HJDZ
        {
            get { return this._hJDZ; }
            set { this._hJDZ = value; }
        }
        public string GJHDQSZ_DM
        {
            get { return this._gJHDQSZ_DM; }
            set { this._gJHDQSZ_DM = value; }
        }
        public string SFYZZT
        {
            get { return this._sFYZZT; }
            set { this._sFYZZT = value; }
        }
        public string ZGSWSKFJ_DM
        {
            get { return this._zGSWSKFJ_DM; }
            set { this._zGSWSKFJ_DM = value; }
        }
        public string M60BZ
        {
            get { return this._m60BZ; }
            set { this._m60BZ = value; }
        }
        public string SBJKYH
        {
            get { return this._sBJKYH; }
            set { this._sBJKYH = value; }
        }
    }

    /// <summary>
    /// The root is ROOT, the same as QUERY_LHJYDJXX_Response, so the root name alone does not tell
    /// the two shapes apart. The type given to XmlSerializer decides which property set is filled.
    /// </summary>
    [Serializable, System.Xml.Serialization.XmlRoot("ROOT")]
    public class QUERY_LHJY_Respnose_V1_0 : ZRR
    {
        private string _lHJY_BZ;
        private string _lHJY_JK_CODE;
        private string _lHJY_JK_MESS;
        private string _lHJY_JK_REASON;
        private string _lHJY_SBF_CODE;
        private string _lHJY_SBF_MESS;
        private LHJY_RDXX _lHJY_RDXX;
        /// <summary>
        /// LHJY_BZ
        /// </summary>
        public string LHJY_BZ
        {
            // These six string properties repeat the names in QUERY_LHJYDJXX_Response, so the same
            // flag, code and message elements bind in either shape.
            get { return this._lHJY_BZ; }
            set { this._lHJY_BZ = value; }
        }
        /// <summary>
        /// LHJY_JK_CODE
        /// </summary>
        public string LHJY_JK_CODE
        {
            get { return this._lHJY_JK_CODE; }
            set { this._lHJY_JK_CODE = value; }
        }
        /// <summary>
        /// LHJY_JK_MESS
        /// </summary>
        public string LHJY_JK_MESS
        {
            get { return this._lHJY_JK_MESS; }
            set { this._lHJY_JK_MESS = value; }
        }
        /// <summary>
        /// LHJY_JK_REASON
        /// </summary>
        public string LHJY_JK_REASON
        {
            get { return this._lHJY_JK_REASON; }
            set { this._lHJY_JK_REASON = value; }
        }
        /// <summary>
        /// LHJY_SBF_CODE
        /// </summary>
        public string LHJY_SBF_CODE
        {
            get { return this._lHJY_SBF_CODE; }
            set { this._lHJY_SBF_CODE = value; }
        }
        /// <summary>
        /// LHJY_SBF_MESS
        /// </summary>
        public string LHJY_SBF_MESS
        {
            get { return this._lHJY_SBF_MESS; }
            set { this._lHJY_SBF_MESS = value; }
        }
        /// <summary>
        /// Inside this namespace the name LHJY_RDXX refers to the version with a single CBXX, not
        /// the list-based one in MelraFen.Model.PeopleModel. With no XmlElement attribute, the
        /// element name is the property name.
        /// </summary>
        public LHJY_RDXX LHJY_RDXX
        {
            get { return this._lHJY_RDXX; }
            set { this._lHJY_RDXX = value; }
        }
    }
    /// <summary>
    /// Registration block with three strings and one CBXX object. Here LHJY_RDXX is a single
    /// element, not the wrapper-and-array chain of the other shape.
    /// </summary>
    [Serializable]
    public class LHJY_RDXX
    {
        private string _zGSWJG_DM;
        private string _zGSWJG_MC;
        private string _jFRZT_DM;
        private CBXX _cBXX;
        public string ZGSWJG_DM
        {
            get { return this._zGSWJG_DM; }
            set { this._zGSWJG_DM = value; }
        }
        public string ZGSWJG_MC
        {
            get { return this._zGSWJG_MC; }
            set { this._zGSWJG_MC = value; }
        }
        public string JFRZT_DM
        {
            get { return this._jFRZT_DM; }
            set { this._jFRZT_DM = value; }
        }
        /// <summary>
        /// A single CBXX object, not an array, so one registration block carries one insurance
        /// record in this shape.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CBXX")]
        public CBXX CBXX
        {
            get { return this._cBXX; }
            set { this._cBXX = value; }
        }
    }
    /// <summary>
    /// 参保信息
    /// </summary>
    [Serializable]
    public class CBXX
    {
        private string _yXBZ;
        private string _sBJBJG_DM;
        private string _sBJBJG_MC;
        private string _sBBM;
        private string _sBHM;
        private string _hJLX_DM;
        private string _hJLX_MC;
        private string _tXDZ;
        private string _lXDHHM;
        /// <summary>
        /// The CBXZ entries hang directly off CBXX.
        /// </summary>
        private CBXZ[] _cBXZ;
        public string YXBZ
        {
            get { return this._yXBZ; }
            set { this._yXBZ = value; }
        }
        public string SBJBJG_DM
        {
            get { return this._sBJBJG_DM; }
            set { this._sBJBJG_DM = value; }
        }
        public string SBJBJG_MC
        {
            get { return this._sBJBJG_MC; }
            set { this._sBJBJG_MC = value; }
        }
        public string SBBM
        {
            get { return this._sBBM; }
            set { this._sBBM = value; }
        }
        public string SBHM
        {
            get { return this._sBHM; }
            set { this._sBHM = value; }
        }
        /// <summary>
        /// Same pass-through behaviour as the multi-line properties around it; only the formatting
        /// differs.
        /// </summary>
        public string HJLX_DM { get { return this._hJLX_DM; } set { this._hJLX_DM = value; } }
        public string HJLX_MC
        {
            get { return this._hJLX_MC; }
            set { this._hJLX_MC = value; }
        }
        public string TXDZ
        {
            get { return this._tXDZ; }
            set { this._tXDZ = value; }
        }
        public string LXDHHM
        {
            get { return this._lXDHHM; }
            set { this._lXDHHM = value; }
        }
        /// <summary>
        /// With XmlElement on the array, CBXZ elements are direct children of CBXX with no wrapper,
        /// unlike lhjyCbxzList in the other shape. Each child becomes one entry, and none may leave
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CBXZ")]
        public CBXZ[] CBXZ
        {
            get { return this._cBXZ; }
            set { this._cBXZ = value; }
        }
    }

    /// <summary>
    /// Twelve strings whose names parallel the first fifteen of lhjyCbxz, minus its three name
    /// fields zsxmMc, zspmMc and zszmMc, written in upper case with underscores.
    /// </summary>
    [Serializable]
    public class CBXZ
    {
        private string _cBXZ_ID;
        private string _zSXM_DM;
        private string _zSPM_DM;
        private string _zSZM_DM;
        private string _tCQ_BM;
        private string _tCQ_MC;
        private string _rYCBZT_DM;
        private string _rYCBZT_MC;
        private string _rYCBTSLB_DM;
        private string _rYCBTSLB_MC;
        private string _kSJFYF;
        private string _tZJFYF;
        public string CBXZ_ID
        {
            get { return this._cBXZ_ID; }
            set { this._cBXZ_ID = value; }
        }
        public string ZSXM_DM
        {
            get { return this._zSXM_DM; }
            set { this._zSXM_DM = value; }
        }
        public string ZSPM_DM
        {
            get { return this._zSPM_DM; }
            set { this._zSPM_DM = value; }
        }
        public string ZSZM_DM
        {
            get { return this._zSZM_DM; }
            set { this._zSZM_DM = value; }
        }
        public string TCQ_BM
        {
            get { return this._tCQ_BM; }
            set { this._tCQ_BM = value; }
        }
        public string TCQ_MC
        {
            get { return this._tCQ_MC; }
            set { this._tCQ_MC = value; }
        }
        public string RYCBZT_DM
        {
            get { return this._rYCBZT_DM; }
            set { this._rYCBZT_DM = value; }
        }
        public string RYCBZT_MC
        {
            get { return this._rYCBZT_MC; }
            set { this._rYCBZT_MC = value; }
        }
        public string RYCBTSLB_DM
        {
            get { return this._rYCBTSLB_DM; }
            set { this._rYCBTSLB_DM = value; }
        }
        public string RYCBTSLB_MC
        {
            get { return this._rYCBTSLB_MC; }
            set { this._rYCBTSLB_MC = value; }
        }
        public string KSJFYF
        {
            get { return this._kSJFYF; }
            set { this._kSJFYF = value; }
        }
        public string TZJFYF
        {
            get { return this._tZJFYF; }
            set { this._tZJFYF = value; }
        }
    }
}

namespace MelraFen.Model.PeopleModel
{
    /// <summary>
    /// Holds three string query keys and a Response slot. It has no XmlRoot or Serializable
    /// attribute, and nothing here fills Response, so it stays null until a caller assigns it.
    /// </summary>
    public class QUERY_SBF_XTCS_Request
    {
        public string SBJBJG_DM
        {
            get { return _sBJBJG_DM; }
            set { _sBJBJG_DM = value; }
        }

        public string ZGSWJG_DM
        {
            get { return _zGSWJG_DM; }
            set { _zGSWJG_DM = value; }
        }

        /// <summary>
        /// ND is a string, so any numeric check or formatting of the value happens outside this
        /// class.
        /// </summary>
        public string ND
        {
            get { return _nD; }
            set { _nD = value; }
        }

        /// <summary>
        /// Lets one object carry both the query keys and the parsed reply.
        /// </summary>
        public QUERY_SBF_XTCS_Response Response
        {
            get { return _response; }
            set { _response = value; }
        }

        /// <summary>
        /// Backing fields are declared after the properties. Only the public properties matter for
        /// mapping.
        /// </summary>
        private string _sBJBJG_DM;
        private string _zGSWJG_DM;
        private string _nD;
        private QUERY_SBF_XTCS_Response _response;

    }

    /// <summary>
    /// Its three children bind by property name: SXXXX, XZDCXX and CXJM_DCXX. Any of them may be
    /// null if the reply omits the element.
    /// </summary>
    [Serializable, System.Xml.Serialization.XmlRoot("ROOT")]
    public class QUERY_SBF_XTCS_Response
    {
        private SXXXX _sXXXX;
        private XZDCXX _xZDCXX;
        private PersonCertificateList _cXJM_DCXX;
        public SXXXX SXXXX
        {
            get { return this._sXXXX; }
            set { this._sXXXX = value; }
        }
        public XZDCXX XZDCXX
        {
            get { return this._xZDCXX; }
            set { this._xZDCXX = value; }
        }
        /// <summary>
        /// The element is named CXJM_DCXX after the property, and its content is read according to
        /// the PersonCertificateList type.
        /// </summary>
        public PersonCertificateList CXJM_DCXX
        {
            get { return this._cXJM_DCXX; }
            set { this._cXJM_DCXX = value; }
        }
    }

    /// <summary>
    /// Wrapper whose SXX children form the array.
    /// </summary>
    [Serializable]
    public class SXXXX
    {
        private SXX[] _sXX;
        /// <summary>
        /// Each SXX child becomes one array entry with no inner wrapper. For example, four SXX
        /// children give four entries.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SXX")]
        public SXX[] SXX
        {
            get { return this._sXX; }
            set { this._sXX = value; }
        }
    }

    /// <summary>
    /// Ten strings per row. Amounts and dates here are text, so compare them only after parsing: as
    /// strings, "900" sorts after "1000" because '9' is greater than '1'.
    /// </summary>
    [Serializable]
    public class SXX
    {
        private string _sXX_ID;
        private string _sBJBJG_DM;
        private string _jFRLX;
        private string _zSXM_DM;
        private string _zSPM_DM;
        private string _zSZM_DM;
        private string _xXJE;
        private string _sXJE;
        private string _yXQQ;
        private string _yXQZ;
        public string SXX_ID
        {
            get { return this._sXX_ID; }
            set { this._sXX_ID = value; }
        }
        public string SBJBJG_DM
        {
            get { return this._sBJBJG_DM; }
            set { this._sBJBJG_DM = value; }
        }
        public string JFRLX
        {
            get { return this._jFRLX; }
            set { this._jFRLX = value; }
        }
        public string ZSXM_DM
        {
            get { return this._zSXM_DM; }
            set { this._zSXM_DM = value; }
        }
        public string ZSPM_DM
        {
            get { return this._zSPM_DM; }
            set { this._zSPM_DM = value; }
        }
        public string ZSZM_DM
        {
            get { return this._zSZM_DM; }
            set { this._zSZM_DM = value; }
        }
        public string XXJE
        {
            get { return this._xXJE; }
            set { this._xXJE = value; }
        }
        public string SXJE
        {
            get { return this._sXJE; }
            set { this._sXJE = value; }
        }
        public string YXQQ
        {
            get { return this._yXQQ; }
            set { this._yXQQ = value; }
        }
        public string YXQZ
        {
            get { return this._yXQZ; }
            set { this._yXQZ = value; }
        }
    }
    /// <summary>
    /// Wrapper whose DCXX children form the array, just as SXXXX does for SXX.
    /// </summary>
    [Serializable]
    public class XZDCXX
    {
        private DCXX[] _dCXX;
        /// <summary>
        /// Inline array. An XZDCXX element with no DCXX children may leave this null, so check
        /// before iterating.
        /// </summary>
        [System.Xml.Serialization.XmlElement("DCXX")]
        public DCXX[] DCXX
        {
            get { return this._dCXX; }
            set { this._dCXX = value; }
        }
    }

    /// <summary>
    /// Twelve strings per row, sharing SBJBJG_DM, JFRLX, ZSXM_DM, ZSPM_DM, ZSZM_DM, YXQQ and YXQZ
    /// with SXX.
    /// </summary>
    [Serializable]
    public class DCXX
    {
        private string _dC_ID;
        private string _sBJBJG_DM;
        private string _jFRLX;
        private string _zSXM_DM;
        private string _zSPM_DM;
        private string _zSZM_DM;
        private string _dC_DM;
        private string _jFJS;
        private string _jFBL;
        private string _yXQQ;
        private string _yXQZ;

        /// <summary>
        /// Declared apart from the other fields. For mapping, only the public property DC_MC
        /// counts.
        /// </summary>
        private string _dC_MC;

        public string DC_ID
        {
            get { return this._dC_ID; }
            set { this._dC_ID = value; }
        }
        public string SBJBJG_DM
        {
            get { return this._sBJBJG_DM; }
            set { this._sBJBJG_DM = value; }
        }
        public string JFRLX
        {
            get { return this._jFRLX; }
            set { this._jFRLX = value; }
        }
        public string ZSXM_DM
        {
            get { return this._zSXM_DM; }
            set { this._zSXM_DM = value; }
        }
        public string ZSPM_DM
        {
            get { return this._zSPM_DM; }
            set { this._zSPM_DM = value; }
        }
        public string ZSZM_DM
        {
            get { return this._zSZM_DM; }
            set { this._zSZM_DM = value; }
        }
        public string DC_DM
        {
            get { return this._dC_DM; }
            set { this._dC_DM = value; }
        }
        public string JFJS
        {
            get { return this._jFJS; }
            set { this._jFJS = value; }
        }
        public string JFBL
        {
            get { return this._jFBL; }
            set { this._jFBL = value; }
        }
        public string YXQQ
        {
            get { return this._yXQQ; }
            set { this._yXQQ = value; }
        }
        public string YXQZ
        {
            get { return this._yXQZ; }
            set { this._yXQZ = value; }
        }

        /// <summary>
        /// Declared last, so XmlSerializer writes DC_MC last when serializing, because it follows
        /// member declaration order.
        /// </summary>
        public string DC_MC
        {
            get { return this._dC_MC; }
            set { this._dC_MC = value; }
        }
    }
}
