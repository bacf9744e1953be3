/*
 * Request message model that XmlSerializer writes under a ROOT element. The string properties come
 * out in declaration order, then one YZMX element per array item with no wrapper. A property left
 * null is omitted from the output, which fits the sample carrying only SFXYH and YZMX.
 */
using System;
using System.Xml.Serialization;
namespace MelraFen.Model.MoneyModel
{
    /*
     <?xml version="1.0" encoding="GBK"?>
<ROOT>
	<SFXYH>1</SFXYH>
		<YZMX>
		<YZPZXH>331004100522230232</YZPZXH>
		<YZPZMX>
			<YZPZMXXH>A03DC8D357TCQKRBZRVE7V4KTR</YZPZMXXH>
			<ZSUUID></ZSUUID>
			<QFJE>57.20</QFJE>
			<SKSSQQ>2013-05-01</SKSSQQ>
			<SKSSQZ>2013-05-31</SKSSQZ>
			<ZSXM_DM>10101</ZSXM_DM>
		</YZPZMX>
	</YZMX>
</ROOT>
     */
    /// <summary>
    /// 代扣请求报文.
    /// </summary>
    [Serializable]
    [XmlRoot("ROOT")]
    public class SBF_JK_02_Reqeust
    {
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
        private string _dJXH;

        public string DJXH
        {
            get { return _dJXH; }
            set { _dJXH = value; }
        }
        private string _sFXYH;

        public string SFXYH
        {
            get { return _sFXYH; }
            set { _sFXYH = value; }
        }
        private string _jKZH;

        public string JKZH
        {
            get { return _jKZH; }
            set { _jKZH = value; }
        }
        private string _jKZHMC;

        public string JKZHMC
        {
            get { return _jKZHMC; }
            set { _jKZHMC = value; }
        }
        private YZMX[] _yZMX;

        /// <summary>
        /// Each array item becomes a sibling &lt;YZMX&gt; directly under ROOT, and a null array
        /// writes none.
        /// </summary>
        [XmlElement("YZMX")]
        public YZMX[] YZMX
        {
            get { return _yZMX; }
            set { _yZMX = value; }
        }
    }
}
