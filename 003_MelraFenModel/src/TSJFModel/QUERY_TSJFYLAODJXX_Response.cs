/*
 * Describes the XML reply of a special-payment query for XmlSerializer: a ROOT element with a
 * status code and message, a lookup serial, a person block (DJ_ZRR) and a nested list of filing
 * records. Records sit three levels down, ROOT → TSJF_RDXX → tsjfDjxxList → repeated djxx, so a
 * reader walks TSJF_RDXX.lhjyDjxxList.djxx to reach them. Each step needs a null check, because
 * any missing element leaves its property unset. Every leaf value is a string copied as element
 * text, so amounts and dates have to be parsed by the caller.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.TSJFModel
{
    /// <summary>
    /// 特殊缴费信息查询返回报文
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "ROOT")]
    public  class QUERY_TSJFYLAODJXX_Response
    {
        /// <summary>
        /// ZRR_BZ has no attribute, so it maps to a child element of the same name; an absent
        /// element leaves it null.
        /// </summary>
        private string zRR_BZ;

        public string ZRR_BZ
        {
            get { return zRR_BZ; }
            set { zRR_BZ = value; }
        }

        /// <summary>
        /// 单机征收人信息
        /// </summary>
        private DJ_ZRR dJ_ZRR;

        /// <summary>
        /// The attribute names the element DJ_ZRR, the same as the property. It reads that block
        /// into one DJ_ZRR object, or leaves the property null when the reply omits the block.
        /// </summary>
        [XmlElementAttribute("DJ_ZRR")]
        public DJ_ZRR DJ_ZRR
        {
            get { return dJ_ZRR; }
            set { dJ_ZRR = value; }
        }

        /// <summary>
        /// 返回接口代码成功还是失败
        /// </summary>
        private string tSJF_JK_CODE;

        /// <summary>
        /// The code is kept as raw text; deciding success or failure by comparing its value is left
        /// to the caller.
        /// </summary>
        public string TSJF_JK_CODE
        {
            get { return tSJF_JK_CODE; }
            set { tSJF_JK_CODE = value; }
        }

        /// <summary>
        /// 失败的话就是错误信息
        /// </summary>
        private string tSJF_JK_MESS;

        public string TSJF_JK_MESS
        {
            get { return tSJF_JK_MESS; }
            set { tSJF_JK_MESS = value; }
        }

        /// <summary>
        /// //查询交易流水号
        /// </summary>
        private string sBJKYH;

        public string SBJKYH
        {
            get { return sBJKYH; }
            set { sBJKYH = value; }
        }

        /// <summary>
        /// //荣军的认定信息
        /// </summary>
        private TSJF_RDXX tSJF_RDXX;

        /// <summary>
        /// Holds the nested record list; TSJF_RDXX is a single element, and the repeated records
        /// sit further down inside it.
        /// </summary>
        [XmlElementAttribute("TSJF_RDXX")]
        public TSJF_RDXX TSJF_RDXX
        {
            get { return tSJF_RDXX; }
            set { tSJF_RDXX = value; }
        }
    }


    /// <summary>
    /// 单机征收人信息
    /// </summary>
    [Serializable]
    public class DJ_ZRR
    {
        /// <summary>
        /// 姓名
        /// </summary>
        private string xM;

        public string XM
        {
            get { return xM; }
            set { xM = value; }
        }

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        private string nSRSBH;

        /// <summary>
        /// NSRSBH, SFZJLX_DM, SFZJHM and DJXH reuse the names of the same string fields in
        /// TSJF_SB_SAVE_Request, so a person read here can be copied across property by property.
        /// </summary>
        public string NSRSBH
        {
            get { return nSRSBH; }
            set { nSRSBH = value; }
        }

        /// <summary>
        /// //证件类型代码
        /// </summary>
        private string sFZJLX_DM;

         

        public string SFZJLX_DM
        {
            get { return sFZJLX_DM; }
            set { sFZJLX_DM = value; }
        }

        /// <summary>
        /// 身份证号码
        /// </summary>
        private string sFZJHM;

        public string SFZJHM
        {
            get { return sFZJHM; }
            set { sFZJHM = value; }
        }
        /// <summary>
        /// 登记序号
        /// </summary>
        private string dJXH;

        public string DJXH
        {
            get { return dJXH; }
            set { dJXH = value; }
        }
    }

    /// <summary>
    /// 特殊缴费认定信息
    /// </summary>
    [Serializable]
    public class TSJF_RDXX
    {
        private tsjfDjxxList _lhjyDjxxList;

        
        /// <summary>
        /// The C# name lhjyDjxxList differs from the XML name. The element actually read and
        /// written is tsjfDjxxList, set by this attribute, so renaming the property leaves the XML
        /// unchanged but editing the attribute string does not.
        /// </summary>
        [XmlElement("tsjfDjxxList")]
        public tsjfDjxxList lhjyDjxxList
        {
            get { return _lhjyDjxxList; }
            set { _lhjyDjxxList = value; }
        }
    }
    /// <summary>
    /// //返回军退人员认定信息
    /// </summary>
    [Serializable]
    public class tsjfDjxxList
    {
        private djxx[] _djxx;

        /// <summary>
        /// XmlElement on an array makes each record a direct djxx child of tsjfDjxxList, with no
        /// extra wrapper element. The records keep document order in the array, and the field stays
        /// null until the serializer or a caller assigns it.
        /// </summary>
        [XmlElement("djxx")]
        public djxx[] djxx
        {
            get { return _djxx; }
            set { _djxx = value; }
        }
    }
    /// <summary>
    /// One filing record. Its 22 string properties have the same names as those of PZXXLIST in
    /// TSJF_SB_SAVE_Request, but cxjmsbbm sits ninth here and last there, so the element order
    /// differs when each is serialized.
    /// </summary>
    [Serializable]
    public class djxx
     {
         #region 单笔信息
         /// <summary>
        /// //：特殊缴费申报记录信息
        /// </summary>
        private string _cxjmhdid;

        /// <summary>
        /// Element names are matched case-sensitively, so these lowercase property names match only
        /// lowercase elements such as cxjmhdid; an element spelled CXJMHDID would be skipped and
        /// the property left null.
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
        /// 优惠申报编码
        /// </summary>
        private string _cxjmsbbm;

        public string cxjmsbbm
        {
            get { return _cxjmsbbm; }
            set { _cxjmsbbm = value; }
        }

        /// <summary>
        /// 特殊缴费类型(条线)代码
        /// </summary>
        private string _tcqBm;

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
        /// The period bounds (fkssqq, fkssqz) arrive as unparsed strings; no comparison or format
        /// check happens here.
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
        /// Kept as a string, so a value like 120.50 is stored exactly as sent and must be parsed,
        /// for example with decimal.Parse, before any arithmetic.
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

        #endregion
    }
}
