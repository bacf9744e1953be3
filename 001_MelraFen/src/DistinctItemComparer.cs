/*
 * Equality comparer that treats two CXJM_DCXX_Row values as equal whenever their DCJE values
 * match, hashing on DCJE alone to stay consistent.
 */
using System.Collections.Generic;
using MelraFen.Model.PeopleModel;

namespace MelraFen
{
    internal class DistinctItemComparer : IEqualityComparer<CXJM_DCXX_Row>
    {
        public bool Equals(CXJM_DCXX_Row x, CXJM_DCXX_Row y)
        {
            return x.DCJE == y.DCJE;
        }

        public int GetHashCode(CXJM_DCXX_Row obj)
        {
            return obj.DCJE.GetHashCode();
        }
    }
}
