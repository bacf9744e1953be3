/*
 * Models a nested response: top-level status strings, a JBJY block of MX entries, and an SBB array
 * in which each filing carries its own BBJY block of MX entries. MX is shared by both levels, so
 * the same code reads every detail line whichever block it came from. The root class has no
 * XmlRoot attribute, so under XmlSerializer its root element takes the class name rather than
 * ROOT. Every reference starts null and stays null if the source had no such element, so readers
 * check each level before indexing.
 */
using System.Xml.Serialization;

namespace MelraFen.Model.DeclareModel
{
    public class SBF_SCJY_Response_V1_0
    {
        private string _zTJG;

        public string ZTJG
        {
            get { return _zTJG; }
            set { _zTJG = value; }
        }

        private string _zTJG_DM;

        public string ZTJG_DM
        {
            get { return _zTJG_DM; }
            set { _zTJG_DM = value; }
        }

        private string _lS_XLH;

        public string LS_XLH
        {
            get { return _lS_XLH; }
            set { _lS_XLH = value; }
        }

        /// <summary>
        /// JBJY and SBB are set independently, so a response may hold either one without the other.
        /// </summary>
        private JBJY _jBJY;

        public JBJY JBJY
        {
            get { return _jBJY; }
            set { _jBJY = value; }
        }

        /// <summary>
        /// This SBB type differs from SBBJG, which SBF_SBBC_Response_V1_0 writes under the same
        /// element name. Both share BBLX, SBJG, TSXX, SSSQ_Q and SSSQ_Z, but this one adds SBPCH,
        /// DJXH, SWJGDM, SWJGMC and a BBJY block in place of YZPZXH, SFSKBZ, SE, NSRSBH, CreateTime
        /// and Data.
        /// </summary>
        private SBB[] _sBB;

        public SBB[] SBB
        {
            get { return _sBB; }
            set { _sBB = value; }
        }
    }

    public class JBJY
    {
        private MX[] _mX;

        public MX[] MX
        {
            get { return _mX; }
            set { _mX = value; }
        }
    }

    public class SBB
    {
        private string _bBLX;

        public string BBLX
        {
            get { return _bBLX; }
            set { _bBLX = value; }
        }

        private string _sBJG;

        public string SBJG
        {
            get { return _sBJG; }
            set { _sBJG = value; }
        }

        private string _tSXX;

        public string TSXX
        {
            get { return _tSXX; }
            set { _tSXX = value; }
        }

        private string _sSSQ_Q;

        public string SSSQ_Q
        {
            get { return _sSSQ_Q; }
            set { _sSSQ_Q = value; }
        }

        private string _sSSQ_Z;

        public string SSSQ_Z
        {
            get { return _sSSQ_Z; }
            set { _sSSQ_Z = value; }
        }

        private string _sBPCH;

        public string SBPCH
        {
            get { return _sBPCH; }
            set { _sBPCH = value; }
        }

        private string _dJXH;

        public string DJXH
        {
            get { return _dJXH; }
            set { _dJXH = value; }
        }

        private string _sWJGDM;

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

        /// <summary>
        /// BBJY holds the MX lines for this filing only, while the response-wide lines sit in JBJY.
        /// </summary>
        private BBJY _bBJY;

        public BBJY BBJY
        {
            get { return _bBJY; }
            set { _bBJY = value; }
        }
    }

    /// <summary>
    /// BBJY
    /// </summary>
    public class BBJY
    {
        /// <summary>
        /// BBJY has the same shape as JBJY, a single MX array, but it is a separate type, so an
        /// instance of one cannot be assigned where the other is expected.
        /// </summary>
        private MX[] _mX;

        public MX[] MX
        {
            get { return _mX; }
            set { _mX = value; }
        }
    }

    /// <summary>
    /// MX
    /// </summary>
    public class MX
    {
        /// <summary>
        /// JYJG and JYBS are strings, so whatever values the sender uses pass through here without
        /// any mapping.
        /// </summary>
        private string _jYJG;
        /// <summary>
        /// 检验说明结果
        /// </summary>
        public string JYJG
        {
            get { return _jYJG; }
            set { _jYJG = value; }
        }

        private string _jYBS;
        /// <summary>
        /// 检验标示
        /// </summary>
        public string JYBS
        {
            get { return _jYBS; }
            set { _jYBS = value; }
        }

        private string _tSXX;
        /// <summary>
        /// 返回编码对应信息
        /// </summary>
        public string TSXX
        {
            get { return _tSXX; }
            set { _tSXX = value; }
        }
    }
}
