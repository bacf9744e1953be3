/*
 * Response model for a ROOT document that XmlSerializer reads into QUERY_CXJM_Response_V1_0.
 * Because the class derives from ZRR, the inherited members are also children of ROOT and come
 * before the CXJM_ fields in write order. The CXJM_ part nests two trees: CXJM_RDXX holds repeated
 * CBXX records, each with repeated CBXZ records, and CXJM_CHECKS holds repeated CXJM_CHECK groups,
 * each with repeated CHECK_MESS entries. All leaf values are strings kept as sent, and any element
 * the XML omits leaves its property null.
 */
using System;
using System.Xml.Serialization;
using MelraFen.Model.PeopleModel.LHJY.Respnose;
namespace MelraFen.Model.PeopleModel.CXJM.Response
{
    /// <summary>
    /// 查询象征计缴响应对象.
    /// </summary>
    [Serializable]
    [XmlRoot("ROOT")]
    public class QUERY_CXJM_Response_V1_0 : ZRR
    {
        /// <summary>
        /// CXJM_BZ, the JK_CODE/JK_MESS/JK_REASON fields and the SBF_CODE/SBF_MESS pair follow the
        /// SBDJ_ members inherited from ZRR, plus a REASON field. Each is read only from the
        /// element with the exact property name.
        /// </summary>
        private string _cXJM_BZ;

        public string CXJM_BZ
        {
            get { return _cXJM_BZ; }
            set { _cXJM_BZ = value; }
        }
        private string _cXJM_JK_CODE;

        public string CXJM_JK_CODE
        {
            get { return _cXJM_JK_CODE; }
            set { _cXJM_JK_CODE = value; }
        }
        /// <summary>
        /// Several backing fields here carry a double underscore. XML uses the property names, so
        /// only runtime serialization of fields sees these field names.
        /// </summary>
        private string _cXJM__JK_MESS;

        public string CXJM_JK_MESS
        {
            get { return _cXJM__JK_MESS; }
            set { _cXJM__JK_MESS = value; }
        }
        private string _cXJM__JK_REASON;

        public string CXJM_JK_REASON
        {
            get { return _cXJM__JK_REASON; }
            set { _cXJM__JK_REASON = value; }
        }
        private string _cXJM__SBF_CODE;

        public string CXJM_SBF_CODE
        {
            get { return _cXJM__SBF_CODE; }
            set { _cXJM__SBF_CODE = value; }
        }
        private string _cXJM__SBF_MESS;

        public string CXJM_SBF_MESS
        {
            get { return _cXJM__SBF_MESS; }
            set { _cXJM__SBF_MESS = value; }
        }
        /// <summary>
        /// No XmlElement here: CXJM_RDXX is one nested element named after the property, and its
        /// CBXX items sit directly inside it.
        /// </summary>
        private CXJM_RDXX _cXJM_RDXX;

        public CXJM_RDXX CXJM_RDXX
        {
            get { return _cXJM_RDXX; }
            set { _cXJM_RDXX = value; }
        }

        /// <summary>
        /// Same pattern as CXJM_RDXX: one &lt;CXJM_CHECKS&gt; element wraps flat &lt;CXJM_CHECK&gt;
        /// siblings. The property stays null when the element is absent.
        /// </summary>
        private CXJM_CHECKS _cXJM_CHECKS;

        public CXJM_CHECKS CXJM_CHECKS
        {
            get { return _cXJM_CHECKS; }
            set { _cXJM_CHECKS = value; }
        }
    }

    /// <summary>
    /// 参保信息.
    /// </summary>
    [Serializable]
    public class CXJM_RDXX
    {
        /// <summary>
        /// XmlElement("CBXX") reads every &lt;CBXX&gt; child of &lt;CXJM_RDXX&gt; into this array
        /// in document order.
        /// </summary>
        private CBXX[] _cBXX;

        [XmlElement("CBXX")]
        public CBXX[] CBXX
        {
            get { return _cBXX; }
            set { _cBXX = value; }
        }
    }
    /// <summary>
    /// One record per &lt;CBXX&gt;. The sample shows SQCZ_DM, SQCZ_MC and CBRYXZ both here and
    /// inside CBXZ. The two levels are separate properties filled independently, and nothing copies
    /// or checks one against the other.
    /// </summary>
    [Serializable]
    public class CBXX
    {
       /* <CBXX>
      <SBJBJG_DM>33900000000000</SBJBJG_DM>
      <SBJBJG_MC>浙江省</SBJBJG_MC>
      <ZGSWKS_DM>3301070000</ZGSWKS_DM>
      <ZGSWKS_MC>上城国税局</ZGSWKS_MC>
      <ZGSWJG_DM>330107000000</ZGSWJG_DM>
      <ZGSWJG_MC>杭州市上城区国税局</ZGSWJG_MC>
      <SSXZQH_DM>330107000000</SSXZQH_DM>
      <SSXZQH_MC>浙江省杭州市上城区</SSXZQH_MC>
      <SQCZ_DM>0</SQCZ_DM>
      <SQCZ_MC>参保缴费</SQCZ_MC>
      <CBRYXZ>1</CBRYXZ>
      <CBXZ>
        <SQCZ_DM>0</SQCZ_DM>
        <SQCZ_MC>参保缴费</SQCZ_MC>
        <CBRYXZ>1</CBRYXZ>
        <ZSXM_MC>基本养老金</ZSXM_MC>
        <ZSPM_MC>企业职工基本养老保险</ZSPM_MC>
        <ZSZM_MC>企业职工基本养老保险基本执法单位收入中心</ZSZM_MC>
        <CBXZ_ID>2008</CBXZ_ID>
        <ZSXM_DM>11303</ZSXM_DM>
        <ZSPM_DM>11301</ZSPM_DM>
        <ZSZM_DM>1130108</ZSZM_DM>
        <TCQ_BM>33011700</TCQ_BM>
        <TCQ_MC></TCQ_MC>
        <JDXZ_DM>330107000000</JDXZ_DM>
        <JDXZ_MC>浙江省杭州市上城区</JDXZ_MC>
        <CBRYTSLB_DM>10</CBRYTSLB_DM>
        <CBRYTSLB_MC>正常</CBRYTSLB_MC>
        <KSJFYF>200703</KSJFYF>
        <TZJFYF></TZJFYF>
        <FWQSJ></FWQSJ>
        <XJRQ>2006-06-01</XJRQ>
      </CBXZ>
    </CBXX>
     */
        
        private string _sBJBJG_DM;

        public string SBJBJG_DM
        {
            get { return _sBJBJG_DM; }
            set { _sBJBJG_DM = value; }
        }
        private string _sBJBJG_MC;

        public string SBJBJG_MC
        {
            get { return _sBJBJG_MC; }
            set { _sBJBJG_MC = value; }
        }
        private string _zGSWKS_DM;

        public string ZGSWKS_DM
        {
            get { return _zGSWKS_DM; }
            set { _zGSWKS_DM = value; }
        }
        private string _zGSWKS_MC;

        public string ZGSWKS_MC
        {
            get { return _zGSWKS_MC; }
            set { _zGSWKS_MC = value; }
        }
        private string _zGSWJG_DM;

        public string ZGSWJG_DM
        {
            get { return _zGSWJG_DM; }
            set { _zGSWJG_DM = value; }
        }
        private string _zGSWJG_MC;

        public string ZGSWJG_MC
        {
            get { return _zGSWJG_MC; }
            set { _zGSWJG_MC = value; }
        }
        /// <summary>
        /// RYBH and SBHM do not appear in the sample, so reading that shape leaves them null.
        /// </summary>
        private string _rYBH;

        public string RYBH
        {
            get { return _rYBH; }
            set { _rYBH = value; }
        }
        private string _sBHM;

        public string SBHM
        {
            get { return _sBHM; }
            set { _sBHM = value; }
        }
        private string _sSXZQH_DM;

        public string SSXZQH_DM
        {
            get { return _sSXZQH_DM; }
            set { _sSXZQH_DM = value; }
        }
        private string _sSXZQH_MC;

        public string SSXZQH_MC
        {
            get { return _sSXZQH_MC; }
            set { _sSXZQH_MC = value; }
        }
        private string _sQCZ_DM;

        public string SQCZ_DM
        {
            get { return _sQCZ_DM; }
            set { _sQCZ_DM = value; }
        }
        private string _sQCZ_MC;

        public string SQCZ_MC
        {
            get { return _sQCZ_MC; }
            set { _sQCZ_MC = value; }
        }
        private string _cBRYXZ;

        public string CBRYXZ
        {
            get { return _cBRYXZ; }
            set { _cBRYXZ = value; }
        }

        private CBXZ[] _cBXZ;

        /// <summary>
        /// Flat &lt;CBXZ&gt; children of &lt;CBXX&gt;, each read into one CBXZ. One CBXX can hold
        /// several, each with its own ZSXM_DM, ZSPM_DM and ZSZM_DM.
        /// </summary>
        [XmlElement("CBXZ")]
        public CBXZ[] CBXZ
        {
            get { return _cBXZ; }
            set { _cBXZ = value; }
        }
    }
    /// <summary>
    /// 险种信息.
    /// </summary>
    [Serializable]
    public class CBXZ
    {/* <CBXZ>
        <SQCZ_DM>0</SQCZ_DM>
        <SQCZ_MC>参保缴费</SQCZ_MC>
        <CBRYXZ>1</CBRYXZ>
        <ZSXM_MC>基本养老金</ZSXM_MC>
        <ZSPM_MC>企业职工基本养老保险</ZSPM_MC>
        <ZSZM_MC>企业职工基本养老保险基本执法单位收入中心</ZSZM_MC>
        <CBXZ_ID>2008</CBXZ_ID>
        <ZSXM_DM>11303</ZSXM_DM>
        <ZSPM_DM>11301</ZSPM_DM>
        <ZSZM_DM>1130108</ZSZM_DM>
        <TCQ_BM>33011700</TCQ_BM>
        <TCQ_MC></TCQ_MC>
        <JDXZ_DM>330107000000</JDXZ_DM>
        <JDXZ_MC>浙江省杭州市上城区</JDXZ_MC>
        <CBRYTSLB_DM>10</CBRYTSLB_DM>
        <CBRYTSLB_MC>正常</CBRYTSLB_MC>
        <KSJFYF>200703</KSJFYF>
        <TZJFYF></TZJFYF>
        <FWQSJ></FWQSJ>
        <XJRQ>2006-06-01</XJRQ>
      </CBXZ>*/
        private string _sQCZ_DM;

        /// <summary>
        /// Most values come as a _DM property paired with a _MC property of the same stem. Both
        /// halves are plain strings read separately, so a code without its name, or the reverse, is
        /// kept as it arrives.
        /// </summary>
        public string SQCZ_DM
        {
            get { return _sQCZ_DM; }
            set { _sQCZ_DM = value; }
        }
        private string _sQCZ_MC;

        public string SQCZ_MC
        {
            get { return _sQCZ_MC; }
            set { _sQCZ_MC = value; }
        }
        private string _cBRYXZ;

        public string CBRYXZ
        {
            get { return _cBRYXZ; }
            set { _cBRYXZ = value; }
        }
        private string _zSXM_MC;

        public string ZSXM_MC
        {
            get { return _zSXM_MC; }
            set { _zSXM_MC = value; }
        }
        private string _zSPM_MC;

        public string ZSPM_MC
        {
            get { return _zSPM_MC; }
            set { _zSPM_MC = value; }
        }
        private string _zSZM_MC;

        public string ZSZM_MC
        {
            get { return _zSZM_MC; }
            set { _zSZM_MC = value; }
        }
        private string _cBXZ_ID;

        public string CBXZ_ID
        {
            get { return _cBXZ_ID; }
            set { _cBXZ_ID = value; }
        }
        private string _zSXM_DM;

        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }
        private string _zSPM_DM;

        public string ZSPM_DM
        {
            get { return _zSPM_DM; }
            set { _zSPM_DM = value; }
        }
        private string _zSZM_DM;

        public string ZSZM_DM
        {
            get { return _zSZM_DM; }
            set { _zSZM_DM = value; }
        }
        /// <summary>
        /// Paired with TCQ_MC instead of a _DM/_MC pair; the sample leaves TCQ_MC empty.
        /// </summary>
        private string _tCQ_BM;

        public string TCQ_BM
        {
            get { return _tCQ_BM; }
            set { _tCQ_BM = value; }
        }
        private string _tCQ_MC;//无

        public string TCQ_MC
        {
            get { return _tCQ_MC; }
            set { _tCQ_MC = value; }
        }
        private string _jDXZ_DM;

        public string JDXZ_DM
        {
            get { return _jDXZ_DM; }
            set { _jDXZ_DM = value; }
        }
        private string _jDXZ_MC;

        public string JDXZ_MC
        {
            get { return _jDXZ_MC; }
            set { _jDXZ_MC = value; }
        }
        private string _cBRYTSLB_DM;

        public string CBRYTSLB_DM
        {
            get { return _cBRYTSLB_DM; }
            set { _cBRYTSLB_DM = value; }
        }
        private string _cBRYTSLB_MC;

        public string CBRYTSLB_MC
        {
            get { return _cBRYTSLB_MC; }
            set { _cBRYTSLB_MC = value; }
        }
        /// <summary>
        /// KSJFYF, TZJFYF and FWQSJ are not parsed, so their format is whatever the message sends;
        /// the sample fills KSJFYF and leaves the other two empty.
        /// </summary>
        private string _kSJFYF;

        public string KSJFYF
        {
            get { return _kSJFYF; }
            set { _kSJFYF = value; }
        }
        private string _tZJFYF;

        public string TZJFYF
        {
            get { return _tZJFYF; }
            set { _tZJFYF = value; }
        }
        private string _fWQSJ;

        public string FWQSJ
        {
            get { return _fWQSJ; }
            set { _fWQSJ = value; }
        }
        /// <summary>
        /// Kept as text in the sample's hyphenated form, not converted to a DateTime.
        /// </summary>
        private string _xJRQ;

        public string XJRQ
        {
            get { return _xJRQ; }
            set { _xJRQ = value; }
        }
    }
    /// <summary>
    /// 计算校验信息.
    /// </summary>
    [Serializable]
    public class CXJM_CHECKS
    {
        /// <summary>
        /// Each &lt;CXJM_CHECK&gt; child of &lt;CXJM_CHECKS&gt; becomes one item, in document
        /// order.
        /// </summary>
        private CXJM_CHECK[] _cXJM_CHECK;

        [XmlElement("CXJM_CHECK")]
        public CXJM_CHECK[] CXJM_CHECK
        {
            get { return _cXJM_CHECK; }
            set { _cXJM_CHECK = value; }
        }
    }

    /// <summary>
    /// 计算校验n个信息.
    /// </summary>
    [Serializable]
    public class CXJM_CHECK
    {
        /// <summary>
        /// One ZSXM_DM value heads the group, and its CHECK_MESS entries follow as flat siblings.
        /// </summary>
        private string _zSXM_DM;

        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }
        private CHECK_MESS[] _cHECK_MESS;

        /// <summary>
        /// XmlElement reads the repeated &lt;CHECK_MESS&gt; elements into this array without a
        /// wrapper; the number of entries is the array's Length.
        /// </summary>
        [XmlElement("CHECK_MESS")]
        public CHECK_MESS[] CHECK_MESS
        {
            get { return _cHECK_MESS; }
            set { _cHECK_MESS = value; }
        }

    }
    /// <summary>
    /// 计算校验个数信息.
    /// </summary>
    [Serializable]
    public class CHECK_MESS
    {
        /// <summary>
        /// All values are strings. The CHECK_ and MESS_ fields for XZQH and JBJG sit side by side,
        /// and nothing links a CHECK_ value to its MESS_ text beyond the shared suffix.
        /// </summary>
        private string _m60BZ;

        public string M60BZ
        {
            get { return _m60BZ; }
            set { _m60BZ = value; }
        }
        private string _cHECK_XZQH;

        public string CHECK_XZQH
        {
            get { return _cHECK_XZQH; }
            set { _cHECK_XZQH = value; }
        }
        private string _mESS_XZQH;

        public string MESS_XZQH
        {
            get { return _mESS_XZQH; }
            set { _mESS_XZQH = value; }
        }
        private string _cHECK_DYRQ;

        public string CHECK_DYRQ
        {
            get { return _cHECK_DYRQ; }
            set { _cHECK_DYRQ = value; }
        }
        private string _cSRQ;

        public string CSRQ
        {
            get { return _cSRQ; }
            set { _cSRQ = value; }
        }
        /// <summary>
        /// XmlSerializer reads and writes &lt;XSRBZ&gt; through the property, while runtime
        /// serialization of fields stores the value under _XSEBZ. Renaming one does not rename the
        /// other.
        /// </summary>
        private string _XSEBZ;

        public string XSRBZ
        {
            get { return _XSEBZ; }
            set { _XSEBZ = value; }
        }
        private string _gZYXM18BZ;

        public string GZYXM18BZ
        {
            get { return _gZYXM18BZ; }
            set { _gZYXM18BZ = value; }
        }
        private string _cHECK_JBJG;

        public string CHECK_JBJG
        {
            get { return _cHECK_JBJG; }
            set { _cHECK_JBJG = value; }
        }
        private string _mESS_JBJG;

        public string MESS_JBJG
        {
            get { return _mESS_JBJG; }
            set { _mESS_JBJG = value; }
        }
    }
}
