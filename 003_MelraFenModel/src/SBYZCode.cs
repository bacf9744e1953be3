/*
 * Holds one field-rule record: Code, Jdmc, two flag strings, Remork and an int MaxLength. Nothing
 * here applies these rules to any value; the class only stores them.
 */
namespace MelraFen.Model
{
    /// <summary>
    /// SBYZCode
    /// </summary>
    public class SBYZCode
    {
        private string _code;
        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _jdmc;
        /// <summary>
        /// 字段名称
        /// </summary>
        public string Jdmc
        {
            get { return _jdmc; }
            set { _jdmc = value; }
        }

        /// <summary>
        /// IsEmpty and IsNumber are strings, not bool, so checks compare text, and a null flag
        /// differs from an empty one.
        /// </summary>
        private string _isEmpty;
        /// <summary>
        /// 是否为空
        /// </summary>
        public string IsEmpty
        {
            get { return _isEmpty; }
            set { _isEmpty = value; }
        }

        private string _isNumber;
        /// <summary>
        /// 是否为数值
        /// </summary>
        public string IsNumber
        {
            get { return _isNumber; }
            set { _isNumber = value; }
        }

        private string _remork;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remork
        {
            get { return _remork; }
            set { _remork = value; }
        }

        /// <summary>
        /// MaxLength is an int, so a record that never sets it reads 0.
        /// </summary>
        private int _maxLength;

        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }
    }
}
