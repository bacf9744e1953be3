/*
 * Carries the parameters of a filing query as a plain mutable object: a query kind, taxpayer and
 * collection-item identifiers, year and period bounds, an office code and person fields. It has no
 * serialization attributes and no logic. Whatever builds a query fills the properties it needs,
 * and every other property keeps its default, which is null for the strings.
 */
namespace MelraFen.Model
{
    public class SBQueryModel
    {
        /// <summary>
        /// 申报类型
        /// </summary>
        private SBQueryType _sBType;

        /// <summary>
        /// There is no initializer, so until a caller sets SBType it holds the default value of
        /// SBQueryType.
        /// </summary>
        public SBQueryType SBType
        {
            get { return _sBType; }
            set { _sBType = value; }
        }
        private string  _nsrsbh;

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string  Nsrsbh
        {
            get { return _nsrsbh; }
            set { _nsrsbh = value; }
        }
        private string  _zSXM_DM;

        /// <summary>
        /// 征收项目代码
        /// </summary>
        public string  ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }
        /// <summary>
        /// NDQ and NDZ bound a year range as strings; the class neither parses nor orders them, so
        /// a start later than the end passes through unchanged.
        /// </summary>
        private string _nDQ;

        /// <summary> 
        /// 年度（起）
        /// </summary>
        public string NDQ
        {
            get { return _nDQ; }
            set { _nDQ = value; }
        }
        private string _nDZ;

        /// <summary>
        /// 年度（止）        
        /// </summary>
        public string NDZ
        {
            get { return _nDZ; }
            set { _nDZ = value; }
        }
        private string _zGSWSKFJ_DM;

        /// <summary>
        /// 主管税务所（科、分局）代码
        /// </summary>
        public string ZGSWSKFJ_DM
        {
            get { return _zGSWSKFJ_DM; }
            set { _zGSWSKFJ_DM = value; }
        }
        private string _rYBH;

        /// <summary>
        /// 人员编号
        /// </summary>
        public string RYBH
        {
            get { return _rYBH; }
            set { _rYBH = value; }
        }

        private string _sBDJXH;

        /// <summary>
        /// 社保登记序号
        /// </summary>
        public string SBDJXH
        {
            get { return _sBDJXH; }
            set { _sBDJXH = value; }
        }
        private string _xM;
        /// <summary>
        /// 姓名
        /// </summary>
        public string XM
        {
            get { return _xM; }
            set { _xM = value; }
        }

        /// <summary>
        /// SSSQQ and SSSQZ form a second start/end pair beside NDQ/NDZ; setting one pair does not
        /// affect the other.
        /// </summary>
        private string _sSSQQ;
        /// <summary>
        /// 实际所属期起
        /// </summary>
        public string SSSQQ
        {
            get { return _sSSQQ; }
            set { _sSSQQ = value; }
        }
        private string _sSSQZ;
        /// <summary>
        /// 实际所属期止
        /// </summary>
        public string SSSQZ
        {
            get { return _sSSQZ; }
            set { _sSSQZ = value; }
        }
    }
}
