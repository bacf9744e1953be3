/*
 * Paging response read from a ROOT document. TOTAL, PC_NUMBER and PC_XH are kept as strings, so
 * any page arithmetic needs a parse first.
 */
using System;
using System.Xml.Serialization;
namespace MelraFen.Model.PeopleModel
{
    /// <summary>
    /// 分页查询象征计缴历史明细.
    /// </summary>
    [Serializable]
    [XmlRoot("ROOT")]
    public class QUERY_CXJM_LSB_FY_Response
    {
        private string _tOTAL;

        public string TOTAL
        {
            get { return _tOTAL; }
            set { _tOTAL = value; }
        }
        private string _pC_NUMBER;

        public string PC_NUMBER
        {
            get { return _pC_NUMBER; }
            set { _pC_NUMBER = value; }
        }
        private string _pC_XH;

        public string PC_XH
        {
            get { return _pC_XH; }
            set { _pC_XH = value; }
        }
        private ROW[] _rOW;

        /// <summary>
        /// Without XmlElement the serializer expects one wrapper &lt;ROW&gt; holding &lt;ROW&gt;
        /// items named after the type.
        /// </summary>
        public ROW[] ROW
        {
            get { return _rOW; }
            set { _rOW = value; }
        }
    }
}
