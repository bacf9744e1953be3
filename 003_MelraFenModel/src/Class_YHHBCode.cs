/*
 * Holds one bank code-table record as four strings, using the same XYBZ and YXBZ flag pair as
 * Class_XZQYCode and Class_YHYYWDCode.
 */
namespace MelraFen.Model
{
    /// <summary>
    /// 对应银行代码
    /// </summary>
    public class Class_YHHBCode
    {
        private string _yHHB_DM;
        /// <summary>
        /// 银行代码
        /// </summary>
        public string YHHB_DM
        {
            get { return _yHHB_DM; }
            set { _yHHB_DM = value; }
        }

        private string _yHHBMC;
        /// <summary>
        /// 银行名称
        /// </summary>
        public string YHHBMC
        {
            get { return _yHHBMC; }
            set { _yHHBMC = value; }
        }

        /// <summary>
        /// Unlike the fields above, this flag pair has no doc comments; both stay null until set
        /// and are compared as text.
        /// </summary>
        private string _xYBZ;

        public string XYBZ
        {
            get { return _xYBZ; }
            set { _xYBZ = value; }
        }

        private string _yXBZ;

        public string YXBZ
        {
            get { return _yXBZ; }
            set { _yXBZ = value; }
        }
    }
}
