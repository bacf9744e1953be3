/*
 * Holds one code-table row that places YWLX with the ZSXM, ZSPM and ZSZM codes and their names,
 * two flag strings, and an IsCheck bool, the only member that is not a string. The codes sit side
 * by side as text, and nothing here checks that they belong together.
 */
namespace MelraFen.Model
{
    /// <summary>
    /// 险种项目
    /// </summary>
    public class ZSPMDMBCode
    {
        private string _yWLX;
        /// <summary>
        /// /业务类型
        /// </summary>
        public string YWLX
        {
            get { return _yWLX; }
            set { _yWLX = value; }
        }

        private string _zSXM_DM;
        /// <summary>
        /// 险种代码
        /// </summary>
        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }

        private string _zSXMMC;
        /// <summary>
        /// 险种代码名称
        /// </summary>
        public string ZSXMMC
        {
            get { return _zSXMMC; }
            set { _zSXMMC = value; }
        }

        private string _zSPM_DM;
        /// <summary>
        /// 征收品目代码
        /// </summary>
        public string ZSPM_DM
        {
            get { return _zSPM_DM; }
            set { _zSPM_DM = value; }
        }

        private string _zSPMMC;
        /// <summary>
        /// 征收品目代码名称
        /// </summary>
        public string ZSPMMC
        {
            get { return _zSPMMC; }
            set { _zSPMMC = value; }
        }

        /// <summary>
        /// YXBZ and XYBZ are the same flag pair found in Class_XZQYCode, Class_YHHBCode and
        /// Class_YHYYWDCode, compared as text.
        /// </summary>
        private string _yXBZ;
        /// <summary>
        /// 有效标志
        /// </summary>
        public string YXBZ
        {
            get { return _yXBZ; }
            set { _yXBZ = value; }
        }

        private string _xYBZ;
        /// <summary>
        /// 限用标志
        /// </summary>
        public string XYBZ
        {
            get { return _xYBZ; }
            set { _xYBZ = value; }
        }

        /// <summary>
        /// ZSZM_DM and ZSZMMC have no doc comments; like the other strings, they stay null until
        /// set.
        /// </summary>
        private string _zSZM_DM;

        public string ZSZM_DM
        {
            get { return _zSZM_DM; }
            set { _zSZM_DM = value; }
        }

        private string _zSZMMC;

        public string ZSZMMC
        {
            get { return _zSZMMC; }
            set { _zSZMMC = value; }
        }

        /// <summary>
        /// IsCheck defaults to false for every new record, and changing it touches no other field.
        /// </summary>
        private bool _isCheck;
        /// <summary>
        /// 判断是否勾选了CheckBox
        /// </summary>
        public bool IsCheck
        {
            get { return _isCheck; }
            set { _isCheck = value; }
        }
    }
}
