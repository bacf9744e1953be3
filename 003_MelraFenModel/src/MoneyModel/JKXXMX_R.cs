/*
 * Plain string-property classes that XmlSerializer maps to and from XML, each public property
 * becoming a child element of the same name. [Serializable] lets runtime serializers copy the
 * private backing fields. YZMX holds one YZPZXH and a flat list of YZPZMX children, matching the
 * nested sample above it. JKXXMX is a single flat record that carries both YZPZXH and YZPZMXXH
 * beside its other fields. Nothing parses or checks the values, so amounts and the SKSSQQ/SKSSQZ
 * values stay exactly as the text arrived, and the only behaviour is YZMX.Equals.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.MoneyModel
{
    /// <summary>
    /// Flat record of strings. The block comment below lists the properties in declaration order,
    /// which is also the order XmlSerializer writes them in. With no XmlRoot, serializing it as a
    /// document gives a root element named JKXXMX. An element missing from the input leaves its
    /// property null, and a null property is left out of written XML.
    /// </summary>
    [Serializable]
    public class JKXXMX
    {/*
			ZSXM_DM
			ZSXM_MC
			BBLX_DM
			BBLX_MC
			YZPZXH
			QFJE
			JKJG
			JKZT
			TSXX
			SKSSQQ
			SKSSQZ
			DJXH
			ZSJG_MC
			HSJG
			NSRSBH
			NSRMC
			SBBM
			SBJBJG_DM
			SBJBJG_MC
			ZSPM_DM
			ZSPM_MC
			ZSZM_DM
			ZSZM_MC
			YSKM_DM
			YSKM_MC
			YSFPBL_DM
			YSFPBL_MC
			YJJC_DM
			YJJC_MC
			SKGK_DM
			SKGK_MC
			ZSJG_DM
			ZSUUID
			YZPZMXXH
			JKQX*/
        private string _zSXM_DM;

        /// <summary>
        /// Element names match property names exactly and case-sensitively. Renaming any property
        /// here changes the XML it reads and writes, and an input tag with different casing is
        /// ignored, leaving the property null.
        /// </summary>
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
        private string _bBLX_DM;

        public string BBLX_DM
        {
            get { return _bBLX_DM; }
            set { _bBLX_DM = value; }
        }
        private string _bBLX_MC;

        public string BBLX_MC
        {
            get { return _bBLX_MC; }
            set { _bBLX_MC = value; }
        }
        private string _yZPZXH;

        public string YZPZXH
        {
            get { return _yZPZXH; }
            set { _yZPZXH = value; }
        }
        private string _qFJE;

        /// <summary>
        /// Kept as text, so the sample value "111.60" comes back as that exact string. Arithmetic
        /// needs a parse first, and parsing with a culture whose decimal separator is a comma would
        /// not read it as intended unless the invariant culture is used.
        /// </summary>
        public string QFJE
        {
            get { return _qFJE; }
            set { _qFJE = value; }
        }
        private string _jKJG;

        public string JKJG
        {
            get { return _jKJG; }
            set { _jKJG = value; }
        }
        private string _jKZT;

        public string JKZT
        {
            get { return _jKZT; }
            set { _jKZT = value; }
        }
        private string _tSXX;

        public string TSXX
        {
            get { return _tSXX; }
            set { _tSXX = value; }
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
        private string _dJXH;

        public string DJXH
        {
            get { return _dJXH; }
            set { _dJXH = value; }
        }
        private string _zSJG_MC;

        public string ZSJG_MC
        {
            get { return _zSJG_MC; }
            set { _zSJG_MC = value; }
        }
        private string _hSJG;

        public string HSJG
        {
            get { return _hSJG; }
            set { _hSJG = value; }
        }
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
        private string _sBBM;

        public string SBBM
        {
            get { return _sBBM; }
            set { _sBBM = value; }
        }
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
        private string _zSZM_DM;

        public string ZSZM_DM
        {
            get { return _zSZM_DM; }
            set { _zSZM_DM = value; }
        }
        private string _zSZM_MC;

        public string ZSZM_MC
        {
            get { return _zSZM_MC; }
            set { _zSZM_MC = value; }
        }
        private string _ySKM_DM;

        public string YSKM_DM
        {
            get { return _ySKM_DM; }
            set { _ySKM_DM = value; }
        }
        private string _ySKM_MC;

        public string YSKM_MC
        {
            get { return _ySKM_MC; }
            set { _ySKM_MC = value; }
        }
        private string _ySFPBL_DM;

        public string YSFPBL_DM
        {
            get { return _ySFPBL_DM; }
            set { _ySFPBL_DM = value; }
        }
        private string _ySFPBL_MC;

        public string YSFPBL_MC
        {
            get { return _ySFPBL_MC; }
            set { _ySFPBL_MC = value; }
        }
        private string _yJJC_DM;

        public string YJJC_DM
        {
            get { return _yJJC_DM; }
            set { _yJJC_DM = value; }
        }
        private string _yJJC_MC;

        public string YJJC_MC
        {
            get { return _yJJC_MC; }
            set { _yJJC_MC = value; }
        }
        private string _sKGK_DM;

        public string SKGK_DM
        {
            get { return _sKGK_DM; }
            set { _sKGK_DM = value; }
        }
        private string _sKGK_MC;

        public string SKGK_MC
        {
            get { return _sKGK_MC; }
            set { _sKGK_MC = value; }
        }
        private string _zSJG_DM;

        public string ZSJG_DM
        {
            get { return _zSJG_DM; }
            set { _zSJG_DM = value; }
        }
        private string _zSUUID;

        public string ZSUUID
        {
            get { return _zSUUID; }
            set { _zSUUID = value; }
        }
        private string _yZPZMXXH;

        /// <summary>
        /// Same element name as YZPZMX.YZPZMXXH, which sits one level deeper in the YZMX shape;
        /// here it sits beside YZPZXH in one flat record.
        /// </summary>
        public string YZPZMXXH
        {
            get { return _yZPZMXXH; }
            set { _yZPZMXXH = value; }
        }
        private string _jKQX;

        public string JKQX
        {
            get { return _jKQX; }
            set { _jKQX = value; }
        }
    }

    /*
        <YZMX>
		<YZPZXH>330190132578421893</YZPZXH>
		<YZPZMX>
			<YZPZMXXH>A03D902E3NQPJLRBZRVE7V4KTR</YZPZMXXH>
			<ZSUUID></ZSUUID>
			<QFJE>111.60</QFJE>
			<SKSSQQ>2013-05-01</SKSSQQ>
			<SKSSQZ>2013-06-30</SKSSQZ>
			<ZSXM_DM>10103</ZSXM_DM>
		</YZPZMX>
	</YZMX>
     */
    [Serializable]
    public class YZMX
    {
        /// <summary>
        /// Two YZMX are equal when their YZPZXH strings match by ordinal, case-sensitive
        /// comparison; QFJE and the YZPZMX list are ignored. For example, two instances with YZPZXH
        /// "A" but different QFJE compare equal, so List&lt;YZMX&gt;.Contains, IndexOf and Remove
        /// treat them as the same entry. Two instances whose YZPZXH are both null also compare
        /// equal. The == operator is not overloaded, so a == b still compares references.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for a null argument or any object that is not a YZMX, and
            // the next check turns that into false.
            YZMX yzmx = obj as YZMX;
            if (yzmx == null)
                return false;
            if (this.YZPZXH == yzmx.YZPZXH)
                return true;
            else
                return false;
        }
        private string _yZPZXH;

        public string YZPZXH
        {
            get { return _yZPZXH; }
            set { _yZPZXH = value; }
        }
        private YZPZMX[] _yZPZMX;

        /// <summary>
        /// XmlElement makes each YZPZMX child a direct sibling inside &lt;YZMX&gt;, with no
        /// wrapper, as in the sample. Without it the serializer would expect an outer
        /// &lt;YZPZMX&gt; around the items.
        /// </summary>
        [XmlElement("YZPZMX")]
        public YZPZMX[] YZPZMX
        {
            get { return _yZPZMX; }
            set { _yZPZMX = value; }
        }
        /// <summary>
        /// The sample has QFJE only inside YZPZMX, so reading that shape leaves this property null.
        /// Nothing here sums the child amounts into it.
        /// </summary>
        private string _qFJE;

        public string QFJE
        {
            get { return _qFJE; }
            set { _qFJE = value; }
        }
    }
    /// <summary>
    /// 代扣请求明细.协议数据包.
    /// </summary>
    [Serializable]
    public class YZPZMX
    {
        /// <summary>
        /// QFJE, SKSSQQ, SKSSQZ and ZSXM_DM repeat the element names used in JKXXMX, so values can
        /// move between the two classes without renaming.
        /// </summary>
        private string _yZPZMXXH;

        public string YZPZMXXH
        {
            get { return _yZPZMXXH; }
            set { _yZPZMXXH = value; }
        }
        private string _zSUUID;

        public string ZSUUID
        {
            get { return _zSUUID; }
            set { _zSUUID = value; }
        }
        private string _qFJE;

        public string QFJE
        {
            get { return _qFJE; }
            set { _qFJE = value; }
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
        private string _zSXM_DM;

        public string ZSXM_DM
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }

    }
}
