namespace MelraFen.Model.VirtualModel
{
    /// <summary>
    /// Class SBF_SCJY_Response.
    /// </summary>
    public class SBF_SCJY_Response
    {
        /// <summary>
        /// 校验返回的提示信息，重复的信息以逗号隔开
        /// </summary>
        /// <value>The notice.</value>
        [System.Xml.Serialization.XmlElementAttribute("TSXX")]
        public string TSXX { get; set; }
        /// <summary>
        /// 重复人员的身份证号码，重复的信息以逗号隔开
        /// </summary>
        /// <value>The id number.</value>
        [System.Xml.Serialization.XmlElementAttribute("SFZJHM")]
        public string SFZJHM { get; set; }
    }
}
