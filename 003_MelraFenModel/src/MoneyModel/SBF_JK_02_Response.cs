/*
 * Response message model read from XML whose root is ROOT: every <JKJG> child of ROOT becomes one
 * JKJG1 item, and each item's children fill its string properties by name. The name JKJG is used
 * twice, once for the repeated record and once for a text field inside it. XmlSerializer keeps
 * them apart by level, mapping the outer tag to the array and the inner tag to JKJG1.JKJG. Nothing
 * is parsed, so codes and results stay the exact strings sent.
 */
using System;
using System.Xml.Serialization;
namespace MelraFen.Model.MoneyModel
{
    /*
     <ROOT>
	<JKJG>
		<DZSPHM>33011212012001516945</DZSPHM>
		<SJSE></SJSE>
		<YZPZXH>330190132578421893</YZPZXH>
		<YZPZMXXH>A03D902E3NQPJLRBZRVE7V4KTR</YZPZMXXH>
		<ZSXM_DM>10103</ZSXM_DM>
		<ZSXM_MC></ZSXM_MC>
		<ZSPM_DM></ZSPM_DM>
		<ZSPM_MC></ZSPM_MC>
		<SKSSQQ></SKSSQQ>
		<SKSSQZ></SKSSQZ>
		<ZSJG_DM></ZSJG_DM>
		<ZSJG_MC></ZSJG_MC>
		<JKJG>1</JKJG>
		<TSXX></TSXX>
	</JKJG>
	<JKJG>
		<DZSPHM>33011212012001516943</DZSPHM>
		<SJSE></SJSE>
		<YZPZXH>330190132578421896</YZPZXH>
		<YZPZMXXH>A03D902E3TUPJLRBZRVE7V4KTR</YZPZMXXH>
		<ZSXM_DM>10107</ZSXM_DM>
		<ZSXM_MC></ZSXM_MC>
		<ZSPM_DM></ZSPM_DM>
		<ZSPM_MC></ZSPM_MC>
		<SKSSQQ></SKSSQQ>
		<SKSSQZ></SKSSQZ>
		<ZSJG_DM></ZSJG_DM>
		<ZSJG_MC></ZSJG_MC>
		<JKJG>1</JKJG>
		<TSXX></TSXX>
	</JKJG>
	<JKJG>
		<DZSPHM>33011212012001516941</DZSPHM>
		<SJSE></SJSE>
		<YZPZXH>330190132578421895</YZPZXH>
		<YZPZMXXH>A03D902E3QRPJLRBZRVE7V4KTR</YZPZMXXH>
		<ZSXM_DM>10901</ZSXM_DM>
		<ZSXM_MC></ZSXM_MC>
		<ZSPM_DM></ZSPM_DM>
		<ZSPM_MC></ZSPM_MC>
		<SKSSQQ></SKSSQQ>
		<SKSSQZ></SKSSQZ>
		<ZSJG_DM></ZSJG_DM>
		<ZSJG_MC></ZSJG_MC>
		<JKJG>1</JKJG>
		<TSXX></TSXX>
	</JKJG>
	<JKJG>
		<DZSPHM>33011212012001516943</DZSPHM>
		<SJSE></SJSE>
		<YZPZXH></YZPZXH>
		<YZPZMXXH></YZPZMXXH>
		<ZSXM_DM>30200</ZSXM_DM>
		<ZSXM_MC></ZSXM_MC>
		<ZSPM_DM></ZSPM_DM>
		<ZSPM_MC></ZSPM_MC>
		<SKSSQQ></SKSSQQ>
		<SKSSQZ></SKSSQZ>
		<ZSJG_DM></ZSJG_DM>
		<ZSJG_MC></ZSJG_MC>
		<JKJG>0</JKJG>
		<TSXX></TSXX>
	</JKJG>
	<JKJG>
		<DZSPHM>33011212012001516940</DZSPHM>
		<SJSE></SJSE>
		<YZPZXH>330190132578421894</YZPZXH>
		<YZPZMXXH>A03D902E3UWPJLRBZRVE7V4KTR</YZPZMXXH>
		<ZSXM_DM>10102</ZSXM_DM>
		<ZSXM_MC></ZSXM_MC>
		<ZSPM_DM></ZSPM_DM>
		<ZSPM_MC></ZSPM_MC>
		<SKSSQQ></SKSSQQ>
		<SKSSQZ></SKSSQZ>
		<ZSJG_DM></ZSJG_DM>
		<ZSJG_MC></ZSJG_MC>
		<JKJG>1</JKJG>
		<TSXX></TSXX>
	</JKJG>
</ROOT>
     */
    /// <summary>
    /// 代扣响应报文.
    /// </summary>
    [Serializable]
    [XmlRoot("ROOT")]
    public class SBF_JK_02_Response
    {
        /// <summary>
        /// NSRSBH and NSRMC do not appear in the sample, so reading that shape leaves both null.
        /// </summary>
        private string _nSRSBH;

        public string NSRSBH
        {
            get { return _nSRSBH; }
            set { _nSRSBH = value; }
        }
        private string _nSRMC;

        public string NSRMC
        {
            get { return _nSRMC; }
            set { _nSRMC = value; }
        }
        private JKJG1[] _jKJG;

        /// <summary>
        /// XmlElement("JKJG") maps the flat, repeated &lt;JKJG&gt; children of ROOT to this array.
        /// Without it the serializer would look for one wrapper &lt;JKJG&gt; holding items named
        /// &lt;JKJG1&gt;, after the type.
        /// </summary>
        [XmlElement("JKJG")]
        public JKJG1[] JKJG
        {
            get { return _jKJG; }
            set { _jKJG = value; }
        }
    }
    /// <summary>
    /// One result record. Its YZPZXH and YZPZMXXH use the same element names as YZMX and YZPZMX in
    /// the request, so results can be set against request entries by comparing those strings.
    /// </summary>
    public class JKJG1
    {
        private string _dZSPHM;

        public string DZSPHM
        {
            get { return _dZSPHM; }
            set { _dZSPHM = value; }
        }
        /// <summary>
        /// Read only from &lt;SJSE&gt;; PZXXLIST has a field spelled SJFE, and since names match
        /// exactly, neither element fills the other.
        /// </summary>
        private string _sJSE;

        public string SJSE
        {
            get { return _sJSE; }
            set { _sJSE = value; }
        }
        private string _yZPZXH;

        public string YZPZXH
        {
            get { return _yZPZXH; }
            set { _yZPZXH = value; }
        }
        private string _yZPZMXXH;

        public string YZPZMXXH
        {
            get { return _yZPZMXXH; }
            set { _yZPZMXXH = value; }
        }
        private string _zSXM_DM;

        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }
        private string _zSXM_MC;

        public string ZSXM_MC
        {
            get { return _zSXM_MC; }
            set { _zSXM_MC = value; }
        }
        private string _zSPM_DM;

        public string ZSPM_DM
        {
            get { return _zSPM_DM; }
            set { _zSPM_DM = value; }
        }
        private string _zSPM_MC;

        public string ZSPM_MC
        {
            get { return _zSPM_MC; }
            set { _zSPM_MC = value; }
        }
        private string _sKSSQQ;

        public string SKSSQQ
        {
            get { return _sKSSQQ; }
            set { _sKSSQQ = value; }
        }
        private string _sKSSQZ;

        public string SKSSQZ
        {
            get { return _sKSSQZ; }
            set { _sKSSQZ = value; }
        }
        private string _zSJG_DM;

        public string ZSJG_DM
        {
            get { return _zSJG_DM; }
            set { _zSJG_DM = value; }
        }
        private string _zSJG_MC;

        public string ZSJG_MC
        {
            get { return _zSJG_MC; }
            set { _zSJG_MC = value; }
        }
        private string _jKJG;

        /// <summary>
        /// Inner text field that shares its name with the outer record element. The sample shows
        /// "1" and "0" here, and the value is not converted, so whitespace or other text comes
        /// through unchanged.
        /// </summary>
        public string JKJG
        {
            get { return _jKJG; }
            set { _jKJG = value; }
        }
        private string _tSXX;

        public string TSXX
        {
            get { return _tSXX; }
            set { _tSXX = value; }
        }
    }
}
