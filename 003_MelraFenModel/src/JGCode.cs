/*
 * Holds a code and a name twice over, once as Code/Name and once as SWJGDM/SWJGMC, in four
 * independent fields.
 */
namespace MelraFen.Model
{
    /// <summary>
    /// 税务机关代码
    /// </summary>
    public class JGCode
    {
        private string _code;
        /// <summary>
        /// 税务机关代码
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _name;
        /// <summary>
        /// 税务机关名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// SWJGDM is a separate field from Code despite the matching doc comment. Setting one
        /// leaves the other unchanged, so callers fill whichever pair their reader uses.
        /// </summary>
        private string _sWJGDM;
        /// <summary>
        /// 税务机关代码
        /// </summary>
        public string SWJGDM
        {
            get { return _sWJGDM; }
            set { _sWJGDM = value; }
        }

        private string _sWJGMC;
        /// <summary>
        /// 税务机关名称
        /// </summary>
        public string SWJGMC
        {
            get { return _sWJGMC; }
            set { _sWJGMC = value; }
        }

    }
}
