namespace MelraFen.Model
{
    /// <summary>
    /// 查询类型
    /// </summary>
    public enum SBQueryType 
    {

        /// <summary>
        /// Only the first member is given an explicit value. The others follow as 1 to 4 in
        /// declaration order, so inserting or reordering members shifts every stored or transmitted
        /// number.
        /// </summary>
        QUERY_CXJMSBMX=0,
        QUERY_XNHHZSBXX,
        QUERY_XNHMXSBXX,
        QUERY_LHJYJFJSXX,
        QUERY_LHJYSBMX

    }
}
