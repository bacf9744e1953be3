/*
 * Lists five query kinds, numbered 0 to 4 in declared order.
 */
namespace MelraFen.Model
{
    /// <summary>
    /// 查询类型
    /// </summary>
    public enum SBQueryType 
    {

        城乡居民医疗保险费申报基本信息查询=0,
        医疗保险费申报基本信息查询,
        医疗保险费申报明细查询,
        核定基数,
        缴费记录

    }
}
