/*
 * Base response model whose members XmlSerializer writes as children of a derived class's root,
 * before that class's own members; it has no XmlRoot of its own. It groups a ZRR_BZ flag with
 * DJ_ZRR, an SBDJ_ flag with JK and SBF code/message pairs and DJ_SBF, and a QY_BZ flag with
 * DJ_NSR. All are read by exact element name.
 */
using System;
namespace MelraFen.Model.PeopleModel.LHJY.Respnose
{
    /// <summary>
    /// 自然人查询响应对象.
    /// </summary>
    [Serializable]
    public class ZRR
    {
        private string _zRR_BZ;

        public string ZRR_BZ
        {
            get { return _zRR_BZ; }
            set { _zRR_BZ = value; }
        }

        /// <summary>
        /// The property shares its type's name, which also becomes the element name. Each nested
        /// object here stays null unless its element is present.
        /// </summary>
        private DJ_ZRR _dJ_ZRR;

        public DJ_ZRR DJ_ZRR
        {
            get { return _dJ_ZRR; }
            set { _dJ_ZRR = value; }
        }
        private string _sBDJ_BZ;

        public string SBDJ_BZ
        {
            get { return _sBDJ_BZ; }
            set { _sBDJ_BZ = value; }
        }
        private string _sBDJ_JK_CODE;

        public string SBDJ_JK_CODE
        {
            get { return _sBDJ_JK_CODE; }
            set { _sBDJ_JK_CODE = value; }
        }
        private string _sBDJ_JK_MESS;

        public string SBDJ_JK_MESS
        {
            get { return _sBDJ_JK_MESS; }
            set { _sBDJ_JK_MESS = value; }
        }
        private string _sBDJ_SBF_CODE;

        public string SBDJ_SBF_CODE
        {
            get { return _sBDJ_SBF_CODE; }
            set { _sBDJ_SBF_CODE = value; }
        }
        /// <summary>
        /// This backing field is capitalised unlike its neighbours; only the property name
        /// SBDJ_SBF_MESS reaches the XML.
        /// </summary>
        private string _SBDJ_SBF_MESS;

        public string SBDJ_SBF_MESS
        {
            get { return _SBDJ_SBF_MESS; }
            set { _SBDJ_SBF_MESS = value; }
        }
        private DJ_SBF _dJ_SBF;

        public DJ_SBF DJ_SBF
        {
            get { return _dJ_SBF; }
            set { _dJ_SBF = value; }
        }
        private string _qY_BZ;

        public string QY_BZ
        {
            get { return _qY_BZ; }
            set { _qY_BZ = value; }
        }
        private DJ_NSR _dJ_NSR;

        public DJ_NSR DJ_NSR
        {
            get { return _dJ_NSR; }
            set { _dJ_NSR = value; }
        }
    }
}
