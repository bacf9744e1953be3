/*
 * Maps a ROOT response that carries two result groups, JCSJ_JK_* and JCSJ_SBF_*, plus a nested
 * LHJY_JCSJ block holding the HDXX items. Only the first group has a reason field. The groups are
 * stored apart, so a reader checks each code on its own.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.SearchModel.Respnose
{
    /// <summary>
    /// QUERY_LHJY_JCSJ_Respnose_V1_0
    /// </summary>
    [Serializable]
    [XmlRootAttribute("ROOT")]
    public class QUERY_LHJY_JCSJ_Respnose_V1_0
    {
        private string _jCSJ_JK_CODE;
        /// <summary>
        /// 查询人员基础信息结果代码
        /// </summary>
        public string JCSJ_JK_CODE
        {
            get { return _jCSJ_JK_CODE; }
            set { _jCSJ_JK_CODE = value; }
        }

        private string _jCSJ_JK_MESS;
        /// <summary>
        /// 查询人员基础信息结果信息
        /// </summary>
        public string JCSJ_JK_MESS
        {
            get { return _jCSJ_JK_MESS; }
            set { _jCSJ_JK_MESS = value; }
        }

        private string _jCSJ_JK_REASON;
        /// <summary>
        /// 查询人员基础信息错误原因
        /// </summary>
        public string JCSJ_JK_REASON
        {
            get { return _jCSJ_JK_REASON; }
            set { _jCSJ_JK_REASON = value; }
        }

        /// <summary>
        /// JCSJ_SBF_CODE has no matching reason field, so for this result only the code and the
        /// message are available.
        /// </summary>
        private string _jCSJ_SBF_CODE;
        /// <summary>
        /// 核定信息查询结果代码
        /// </summary>
        public string JCSJ_SBF_CODE
        {
            get { return _jCSJ_SBF_CODE; }
            set { _jCSJ_SBF_CODE = value; }
        }

        private string _jCSJ_SBF_MESS;
        /// <summary>
        /// 核定信息查询结果信息
        /// </summary>
        public string JCSJ_SBF_MESS
        {
            get { return _jCSJ_SBF_MESS; }
            set { _jCSJ_SBF_MESS = value; }
        }

        /// <summary>
        /// C# allows a property to share its type's name. Under XmlSerializer defaults this
        /// property is written as an LHJY_JCSJ element, and it stays null until set.
        /// </summary>
        private LHJY_JCSJ _lHJY_JCSJ;
        /// <summary>
        /// LHJY_JCSJ
        /// </summary>
        public LHJY_JCSJ LHJY_JCSJ
        {
            get { return _lHJY_JCSJ; }
            set { _lHJY_JCSJ = value; }
        }
    }
}
