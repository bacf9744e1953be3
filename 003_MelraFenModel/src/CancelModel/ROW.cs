/*
 * Describes one entry of the DELRYXX array in QUERY_LDH_LSB_RETURN_Request as three strings, each
 * null until set. This ROW differs from DeclareModel.ROW, so the namespace in scope decides which
 * type a bare ROW means.
 */
using System;

namespace MelraFen.Model.CancelModel
{
    [Serializable]
    public class ROW
    {
        private string _sFZJLX_DM;

        public string SFZJLX_DM
        {
            get { return _sFZJLX_DM; }
            set { _sFZJLX_DM = value; }
        }

        private string _sFZJHM;

        public string SFZJHM
        {
            get { return _sFZJHM; }
            set { _sFZJHM = value; }
        }

        private string _rYMC;

        public string RYMC
        {
            get { return _rYMC; }
            set { _rYMC = value; }
        }
    }
}
