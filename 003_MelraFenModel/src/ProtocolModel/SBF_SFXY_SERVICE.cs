/*
 * Maps two XML messages, both rooted at ROOT, onto classes of string properties for XmlSerializer:
 * a request with nineteen fields and a response with three. The classes hold no logic and share no
 * state. Values are stored and written exactly as given, with no parsing or checking. Because both
 * classes use the same root name, the caller must build the serializer for the right type, since
 * the root element alone does not show which one a document is.
 */
namespace MelraFen.Model.ProtocolModel
{
    using System.Xml.Serialization;
    #pragma warning disable 1591

    /// <summary>
    /// Every property is a string, so codes and the date-like SFXYYZTG_RQ go onto the wire as the
    /// caller formatted them. With XmlSerializer, a property left null produces no element at all,
    /// while an empty string produces an empty element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("ROOT")]
    public class SBF_SFXY_SERVICE_Request
    {
        /// <summary>
        /// Each private field backs exactly one property below. The XmlElement attributes on those
        /// properties fix the wire names, which here equal the property names, so renaming a field
        /// is harmless but changing an attribute string changes the XML.
        /// </summary>
        private string _nSRSBH;
        private string _dJXH;
        private string _sFXYDJUUID;
        private string _sKSSSWJG_DM;
        private string _sFXYH;
        private string _yHHB_DM;
        private string _yHYYWD_DM;
        private string _xZQHSZ_DM;
        private string _qSYHHH;
        private string _kHYHHH;
        private string _jKZH;
        private string _jKZHMC;
        private string _sFXYZT_DM;
        private string _pKBZ;
        private string _sFXYYZXX;
        private string _sFXYYZTG_RQ;
        private string _lRR_DM;
        private string _xGR_DM;
        /// <summary>
        /// CZLX is the last property declared, and XmlSerializer normally writes elements in
        /// declaration order, so moving properties around changes the element order in the output.
        /// </summary>
        private string _cZLX;

        [System.Xml.Serialization.XmlElementAttribute("NSRSBH")]
        public string NSRSBH
        {
            get { return _nSRSBH; }
            set { _nSRSBH = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("DJXH")]
        public string DJXH
        {
            get { return _dJXH; }
            set { _dJXH = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("SFXYDJUUID")]
        public string SFXYDJUUID
        {
            get { return _sFXYDJUUID; }
            set { _sFXYDJUUID = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("SKSSSWJG_DM")]
        public string SKSSSWJG_DM
        {
            get { return _sKSSSWJG_DM; }
            set { _sKSSSWJG_DM = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("SFXYH")]
        public string SFXYH
        {
            get { return _sFXYH; }
            set { _sFXYH = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("YHHB_DM")]
        public string YHHB_DM
        {
            get { return _yHHB_DM; }
            set { _yHHB_DM = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("YHYYWD_DM")]
        public string YHYYWD_DM
        {
            get { return _yHYYWD_DM; }
            set { _yHYYWD_DM = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("XZQHSZ_DM")]
        public string XZQHSZ_DM
        {
            get { return _xZQHSZ_DM; }
            set { _xZQHSZ_DM = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("QSYHHH")]
        public string QSYHHH
        {
            get { return _qSYHHH; }
            set { _qSYHHH = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("KHYHHH")]
        public string KHYHHH
        {
            get { return _kHYHHH; }
            set { _kHYHHH = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("JKZH")]
        public string JKZH
        {
            get { return _jKZH; }
            set { _jKZH = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("JKZHMC")]
        public string JKZHMC
        {
            get { return _jKZHMC; }
            set { _jKZHMC = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("SFXYZT_DM")]
        public string SFXYZT_DM
        {
            get { return _sFXYZT_DM; }
            set { _sFXYZT_DM = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("PKBZ")]
        public string PKBZ
        {
            get { return _pKBZ; }
            set { _pKBZ = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("SFXYYZXX")]
        public string SFXYYZXX
        {
            get { return _sFXYYZXX; }
            set { _sFXYYZXX = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("SFXYYZTG_RQ")]
        public string SFXYYZTG_RQ
        {
            get { return _sFXYYZTG_RQ; }
            set { _sFXYYZTG_RQ = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("LRR_DM")]
        public string LRR_DM
        {
            get { return _lRR_DM; }
            set { _lRR_DM = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("XGR_DM")]
        public string XGR_DM
        {
            get { return _xGR_DM; }
            set { _xGR_DM = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("CZLX")]
        public string CZLX
        {
            get { return _cZLX; }
            set { _cZLX = value; }
        }
    }



    /// <summary>
    /// The response carries the SFXYDJUUID value back alongside RECODE and RETURNMESSAGE, and is
    /// read with its own serializer under the same ROOT element name as the request.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("ROOT")]
    public class SBF_SFXY_SERVICE_Response
    {
        private string _sFXYDJUUID;
        private string _rECODE;
        private string _rETURNMESSAGE;

        /// <summary>
        /// The property name differs from the wire name: the XML element stays SFXYDJUUID because
        /// of the attribute, so renaming AgreementUuid does not affect parsing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SFXYDJUUID")]
        public string AgreementUuid
        {
            get { return _sFXYDJUUID; }
            set { _sFXYDJUUID = value; }
        }

        /// <summary>
        /// No XmlElement attribute is present here, so the element name is taken from the property
        /// name itself, and renaming RECODE would change which element is read.
        /// </summary>
        public string RECODE
        {
            get { return _rECODE; }
            set { _rECODE = value; }
        }

        /// <summary>
        /// As with RECODE, the element name comes from the property name, so RETURNMESSAGE must
        /// keep this exact spelling and case to match the incoming XML.
        /// </summary>
        public string RETURNMESSAGE
        {
            get { return _rETURNMESSAGE; }
            set { _rETURNMESSAGE = value; }
        }
    }
    #pragma warning restore 1591

}
