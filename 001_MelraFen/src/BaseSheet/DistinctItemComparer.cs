/*
 * Compares CXJM_DCXX_Row values by DCJE alone, so rows sharing a DCJE count as duplicates.
 */
using System.Collections.Generic;
using MelraFen.Model.PeopleModel;

namespace MelraFen.BaseSheet
{
    class DistinctItemComparer : IEqualityComparer<CXJM_DCXX_Row>
    {

        public bool Equals(CXJM_DCXX_Row x, CXJM_DCXX_Row y)
        {

            return x.DCJE== y.DCJE;
        }

        public int GetHashCode(CXJM_DCXX_Row obj)
        {
            // Hashing only DCJE keeps this consistent with Equals, so equal rows always hash
            // alike.
            return obj.DCJE.GetHashCode();
        }
    }
}
