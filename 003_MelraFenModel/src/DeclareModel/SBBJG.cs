/*
 * Holds one filing result as flat properties: several strings, a period in SSSQ_Q and SSSQ_Z, a
 * CreateTime and an untyped Data payload. SBF_SBBC_Response_V1_0 nests an instance as its SBB
 * element. Every value is stored as it was set, with no conversion or checks.
 */
using System;

namespace MelraFen.Model.DeclareModel
{
    /// <summary>
    /// SBB
    /// </summary>
    public class SBBJG
    {
        private string _bBLX;
        /// <summary>
        /// 申报类型
        /// </summary>
        public string BBLX
        {
            get { return _bBLX; }
            set { _bBLX = value; }
        }

        private string _sBJG;
        /// <summary>
        /// 申报结果
        /// </summary>
        public string SBJG
        {
            get { return _sBJG; }
            set { _sBJG = value; }
        }

        private string _tSXX;
        /// <summary>
        /// 返回信息
        /// </summary>
        public string TSXX
        {
            get { return _tSXX; }
            set { _tSXX = value; }
        }

        private string _sSSQ_Q;
        /// <summary>
        /// 税款所属期起
        /// </summary>
        public string SSSQ_Q
        {
            get { return _sSSQ_Q; }
            set { _sSSQ_Q = value; }
        }

        /// <summary>
        /// SSSQ_Q and SSSQ_Z are separate strings, so nothing here keeps the start before the end
        /// or fixes a date format.
        /// </summary>
        private string _sSSQ_Z;
        /// <summary>
        /// 税款所属期至
        /// </summary>
        public string SSSQ_Z
        {
            get { return _sSSQ_Z; }
            set { _sSSQ_Z = value; }
        }

        private string _yZPZXH;

        public string YZPZXH
        {
            get { return _yZPZXH; }
            set { _yZPZXH = value; }
        }

        private string _sFSKBZ;

        public string SFSKBZ
        {
            get { return _sFSKBZ; }
            set { _sFSKBZ = value; }
        }

        /// <summary>
        /// SE is text, not a number, so any sum or comparison needs the caller to parse it first.
        /// </summary>
        private string _sE;

        public string SE
        {
            get { return _sE; }
            set { _sE = value; }
        }

        /// <summary>
        /// DateTime is a value type, so a record that is never given a time holds DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime _createTime;

        public DateTime CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        private string _nSRSBH;

        public string NSRSBH
        {
            get { return _nSRSBH; }
            set { _nSRSBH = value; }
        }

        /// <summary>
        /// Data is typed as object, so a reader must cast it back to whatever type the producer
        /// stored in it.
        /// </summary>
        private object _data;

        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }

    }
}
