/*
 * Holds one lookup-table record as four plain strings with no validation, so codes and flag values
 * pass through exactly as supplied.
 */
namespace MelraFen.Model
{
    /// <summary>
    /// 行政区域
    /// </summary>
    public class Class_XZQYCode
    {
        private string _XZQHZM_DM;
        /// <summary>
        /// 代码
        /// </summary>
        public string XZQHZM_DM
        {
            get { return _XZQHZM_DM; }
            set { _XZQHZM_DM = value; }
        }

        private string _xZQHMC;
        /// <summary>
        /// 名称
        /// </summary>
        public string XZQHMC
        {
            get { return _xZQHMC; }
            set { _xZQHMC = value; }
        }

        /// <summary>
        /// XYBZ and YXBZ are strings rather than bool, so callers compare them against the exact
        /// text the source uses, and nothing here limits the allowed values.
        /// </summary>
        private string _xYBZ;
        /// <summary>
        /// 限用
        /// </summary>
        public string XYBZ
        {
            get { return _xYBZ; }
            set { _xYBZ = value; }
        }

        private string _yXBZ;
        /// <summary>
        /// 有效
        /// </summary>
        public string YXBZ
        {
            get { return _yXBZ; }
            set { _yXBZ = value; }
        }
    }
}
