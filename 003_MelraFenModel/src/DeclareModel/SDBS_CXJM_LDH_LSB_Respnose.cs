/*
 * Holds a two-field reply under a ROOT element, CLRQ and CLJG, which is the same pair that each
 * DeclareModel.ROW repeats per row in SDBS_CXJM_LSB_Respnose.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.DeclareModel
{
    [Serializable]
    [XmlRootAttribute("ROOT")]
    public class SDBS_CXJM_LDH_LSB_Respnose
    {
        private string _cLRQ;

        public string CLRQ
        {
            get { return _cLRQ; }
            set { _cLRQ = value; }
        }

        private string _cLJG;

        public string CLJG
        {
            get { return _cLJG; }
            set { _cLJG = value; }
        }
    }
}
