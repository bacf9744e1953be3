/*
 * Maps a ROOT response holding SFXYH, an account number and an account name, followed by repeated
 * JKXXMX elements. Each JKXXMX element becomes one PaymentDetails entry, in document order, and
 * all scalar values stay strings as read.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.MoneyModel
{
    [Serializable]
    [XmlRoot("ROOT")]
    public class SBF_JK_01_Response
    {
        /// <summary>
        /// SFXYH has no summary; the property name SigningFlag is its only label, and the value is
        /// kept as raw text.
        /// </summary>
        private string _sFXYH;
        [XmlElement("SFXYH")]
        public string SigningFlag
        {
            get { return _sFXYH; }
            set { _sFXYH = value; }
        }
        /// <summary>
        /// 待分配账户号
        /// </summary>
        private string _jKZH;
        [XmlElement("JKZH")]
        public string PaymentAccount
        {
            get { return _jKZH; }
            set { _jKZH = value; }
        }
        /// <summary>
        /// 待分配账户名称
        /// </summary>
        private string _jKZHMC;
        [XmlElement("JKZHMC")]
        public string PaymentAccountName
        {
            get { return _jKZHMC; }
            set { _jKZHMC = value; }
        }
        private JKXXMX[] _jKXXMX;
        [XmlElement("JKXXMX")]
        public JKXXMX[] PaymentDetails
        {
            get { return _jKXXMX; }
            set { _jKXXMX = value; }
        }
    }
}
