/*
 * Pairs one code with one name as two plain strings, with no check that the code is known or that
 * the name matches it.
 */
namespace MelraFen.Model
{
    /// <summary>
    /// 证件类型代码
    /// </summary>
    public class SFZJLX
    {
        private string _code;
        /// <summary>
        /// 证件类型代码
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _name;
        /// <summary>
        /// 证件类型名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
