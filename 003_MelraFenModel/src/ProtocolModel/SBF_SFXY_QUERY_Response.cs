/*
 * Describes a response whose XML root element is ROOT, for reading with XmlSerializer: the root
 * maps to SBF_SFXY_QUERY_Response, and each repeated SFXYXXLIST element maps to one SFXYXXLIST
 * row.
 */
using System;

namespace MelraFen.Model.ProtocolModel
{
    #region cs

    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("ROOT")]
    public class SBF_SFXY_QUERY_Response
    {

        /// <summary>
        /// XmlElement on the array removes any wrapper, so the SFXYXXLIST elements sit directly
        /// under ROOT. If there are none, AgreementList stays null, so check it before looping.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SFXYXXLIST")]
        public SFXYXXLIST[] AgreementList { get; set; }
    }

    [Serializable]
    public class SFXYXXLIST
    {

        /// <summary>
        /// Properties without an attribute, like this one, are bound to elements named exactly as
        /// the property. The others take their names from XmlElement.
        /// </summary>
        public string DJXH { get; set; }

        /// <summary>
        /// Here the attribute name matches the property name, so the property can be renamed
        /// without changing the XML element it reads.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SFXYDJUUID")]
        public string SFXYDJUUID { get; set; }

        public string SKSSSWJG_DM { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("SFXYH")]
        public string SFXYH { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("YHHB_DM")]
        public string YHHB_DM { get; set; }

        public string YHYYWD_DM { get; set; }

        public string XZQHSZ_DM { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("QSYHHH")]
        public string QSYHHH { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("KHYHHH")]
        public string KHYHHH { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("JKZH")]
        public string JKZH { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("JKZHMC")]
        public string JKZHMC { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("SFXYZT_DM")]
        public string SFXYZT_DM { get; set; }

        public string PKBZ { get; set; }

        public string SFXYYZXX { get; set; }

        /// <summary>
        /// Every field is a string, so this date is not parsed or checked when the XML is read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SFXYYZTG_RQ")]
        public string SFXYYZTG_RQ { get; set; }
    }




    #endregion  
}
