/*
 * Wraps one SBBJG under a ROOT element, written as a child element named SBB. A null SBB leaves
 * that element out.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.DeclareModel
{
    [Serializable]
    [XmlRootAttribute("ROOT")]
    public class SBF_SBBC_Response_V1_0
    {
        private SBBJG _sBB;

        [XmlElement("SBB")]
        public SBBJG SBB
        {
            get { return _sBB; }
            set { _sBB = value; }
        }

    }
}
