/*
 * Gives XmlSerializer the shape of a special-payment filing request: a ROOT element with five
 * person and taxpayer strings, followed by one PZXXLIST element per filing record. A caller fills
 * the header fields, assigns an array of PZXXLIST, then serializes. Elements are written in
 * property declaration order. A null string or a null array produces no element, so missing data
 * is left out rather than sent empty.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.TSJFModel
{
    /// <summary>
    /// 特殊缴费明细上报请求报文
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "ROOT")]
    public class TSJF_SB_SAVE_Request
    {
        /// <summary>
        /// 登记序号
        /// </summary>
        private string dJXH;
        public string DJXH
        {
            get { return dJXH; }
            set { dJXH = value; }
        }
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        private string nSRSBH;
        public string NSRSBH
        {
            get { return nSRSBH; }
            set { nSRSBH = value; }
        }
        /// <summary>
        /// 纳税人名称
        /// </summary>
        private string nSRMC;
        /// <summary>
        /// Of the five header fields, only NSRMC has no same-named field in the DJ_ZRR block of the
        /// query reply, so it has to be filled from some other source.
        /// </summary>
        public string NSRMC
        {
            get { return nSRMC; }
            set { nSRMC = value; }
        }
        /// <summary>
        /// ：证件类型代码
        /// </summary>
        private string sFZJLX_DM;
        public string SFZJLX_DM
        {
            get { return sFZJLX_DM; }
            set { sFZJLX_DM = value; }
        }
        /// <summary>
        /// ：身份证号码
        /// </summary>
        private string sFZJHM;
        public string SFZJHM
        {
            get { return sFZJHM; }
            set { sFZJHM = value; }
        }
        /// <summary>
        /// 申报记录
        /// </summary>
        private PZXXLIST[] _pZXXLIST;
        /// <summary>
        /// Flattened array: each array entry becomes a PZXXLIST element directly under ROOT, so
        /// three records give three sibling PZXXLIST elements, and an empty or null array gives
        /// none.
        /// </summary>
        [XmlElementAttribute("PZXXLIST")]
        public PZXXLIST[] PZXXLIST
        {
            get { return _pZXXLIST; }
            set { _pZXXLIST = value; }
        }
    }

    /// <summary>
    /// One record to file. It has no [Serializable] attribute, which XmlSerializer does not need;
    /// it needs only the public type and its implicit parameterless constructor.
    /// </summary>
    public class PZXXLIST
    {
        /// <summary>
        /// //：特殊缴费申报记录信息
        /// </summary>
        private string _cxjmhdid;

        /// <summary>
        /// Property names are lowercase and matched exactly, so the serialized elements are named
        /// cxjmhdid, sjly and so on, in the order declared below.
        /// </summary>
        public string cxjmhdid
        {
            get { return _cxjmhdid; }
            set { _cxjmhdid = value; }
        }
        /// <summary>
        /// ：数据来源
        /// </summary>
        private string _sjly;
        public string sjly
        {
            get { return _sjly; }
            set { _sjly = value; }
        }
        /// <summary>
        /// ：减怀事项
        /// </summary>
        private string _jhsx;
        public string jhsx
        {
            get { return _jhsx; }
            set { _jhsx = value; }
        }
        /// <summary>
        /// 预约凭证流水号
        /// </summary>
        private string _zjtzlsh;
        public string zjtzlsh
        {
            get { return _zjtzlsh; }
            set { _zjtzlsh = value; }
        }
        /// <summary>
        /// ：申报流水号
        /// </summary>
        private string _sblsh;
        public string sblsh
        {
            get { return _sblsh; }
            set { _sblsh = value; }
        }
        /// <summary>
        /// //信息行号
        /// </summary>
        private string _xxh;
        public string xxh
        {
            get { return _xxh; }
            set { _xxh = value; }
        }
        /// <summary>
        /// ：申报接报机构代码
        /// </summary>
        private string _sbjbjgDm;
        public string sbjbjgDm
        {
            get { return _sbjbjgDm; }
            set { _sbjbjgDm = value; }
        }
        /// <summary>
        /// ：申报接报机构名称
        /// </summary>
        private string _sbjbjgMc;
        public string sbjbjgMc
        {
            get { return _sbjbjgMc; }
            set { _sbjbjgMc = value; }
        }

        

        /// <summary>
        /// 特殊缴费类型(条线)代码
        /// </summary>
        private string _tcqBm;

        /// <summary>
        /// Code and name travel as separate strings here (tcqBm/tcqMc, and likewise the zsxm, zspm
        /// and zszm pairs); nothing keeps a code and its name consistent.
        /// </summary>
        public string tcqBm
        {
            get { return _tcqBm; }
            set { _tcqBm = value; }
        }
        /// <summary>
        /// 特殊缴费类型(条线)名称
        /// </summary>
        private string _tcqMc;

        public string tcqMc
        {
            get { return _tcqMc; }
            set { _tcqMc = value; }
        }
        /// <summary>
        /// 费款所属期起
        /// </summary>
        private string _fkssqq;
        
        /// <summary>
        /// The period bounds are free text; their order and format are not checked.
        /// </summary>
        public string fkssqq
        {
            get { return _fkssqq; }
            set { _fkssqq = value; }
        }
        /// <summary>
        /// 费款所属期至
        /// </summary>
        private string _fkssqz;

        public string fkssqz
        {
            get { return _fkssqz; }
            set { _fkssqz = value; }
        }
        /// <summary>
        /// 征收项目代码
        /// </summary>
        private string _zsxmDm;

        public string zsxmDm
        {
            get { return _zsxmDm; }
            set { _zsxmDm = value; }
        }
        /// <summary>
        /// 征收项目名称
        /// </summary>
        private string _zsxmMc;

        public string zsxmMc
        {
            get { return _zsxmMc; }
            set { _zsxmMc = value; }
        }
        /// <summary>
        /// 征收品目名称代码
        /// </summary>
        private string _zspmDm;

        public string zspmDm
        {
            get { return _zspmDm; }
            set { _zspmDm = value; }
        }
        /// <summary>
        /// 征收品目名称名称
        /// </summary>
        private string _zspmMc;

        public string zspmMc
        {
            get { return _zspmMc; }
            set { _zspmMc = value; }
        }
        /// <summary>
        /// 征收子目代码
        /// </summary>
        private string _zszmDm;

        public string zszmDm
        {
            get { return _zszmDm; }
            set { _zszmDm = value; }
        }
        /// <summary>
        /// 征收子目名称
        /// </summary>
        private string _zszmMc;

        public string zszmMc
        {
            get { return _zszmMc; }
            set { _zszmMc = value; }
        }
        /// <summary>
        /// 应缴金额
        /// </summary>
        private string _yjfe;

        /// <summary>
        /// The amount goes out exactly as the string holds it, so "120.5" and "120.50" are sent as
        /// written; decimal places are decided by whoever sets the value.
        /// </summary>
        public string yjfe
        {
            get { return _yjfe; }
            set { _yjfe = value; }
        }
        /// <summary>
        /// //实际生产日期
        /// </summary>
        private string _sjscrq;

        public string sjscrq
        {
            get { return _sjscrq; }
            set { _sjscrq = value; }
        }
        /// <summary>
        /// //期满执行日期
        /// </summary>
        private string _zjyxrq;

        public string zjyxrq
        {
            get { return _zjyxrq; }
            set { _zjyxrq = value; }
        }
        /// <summary>
        /// 优惠申报编码
        /// </summary>
        private string _cxjmsbbm;

        /// <summary>
        /// Declared last, so cxjmsbbm is the final child of each PZXXLIST element in the output,
        /// unlike its ninth position in the djxx reply record.
        /// </summary>
        public string cxjmsbbm
        {
            get { return _cxjmsbbm; }
            set { _cxjmsbbm = value; }
        }

       
    }
}
