/*
 * Holds one branch record as five strings. It has the same YHHB_DM property as Class_YHHBCode but
 * keeps no reference to it, so any pairing of a branch with a bank is done by comparing those
 * strings.
 */
namespace MelraFen.Model
{
    /// <summary>
    /// 银行营业网点
    /// </summary>
    public class Class_YHYYWDCode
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

        /// <summary>
        /// YHYYWD_DM is stored apart from YHHB_DM, and nothing here checks that a branch code
        /// belongs to the bank code on the same record.
        /// </summary>
        private string _yHYYWD_DM;
        /// <summary>
        /// 银行网点代码
        /// </summary>
        public string YHYYWD_DM
        {
            get { return _yHYYWD_DM; }
            set { _yHYYWD_DM = value; }
        }

        private string _yHYYWDMC;
        /// <summary>
        /// 银行网点名称
        /// </summary>
        public string YHYYWDMC
        {
            get { return _yHYYWDMC; }
            set { _yHYYWDMC = value; }
        }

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
