/*
 * Holds one record of three strings: Code, Name and the Qebtbz flag. Qebtbz is kept as text, not
 * bool, so readers compare it against the exact string the source supplies.
 */
namespace MelraFen.Model
{
    public class TSRYCode
    {
        private string _code;
        /// <summary>
        /// 特殊人员类型代码
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _name;
        /// <summary>
        /// 特殊人员类型名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _qebtbz;
        /// <summary>
        /// 全额补贴标志
        /// </summary>
        public string Qebtbz
        {
            get { return _qebtbz; }
            set { _qebtbz = value; }
        }
    }
}
