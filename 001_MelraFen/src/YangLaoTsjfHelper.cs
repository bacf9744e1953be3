/*
 * Turns a registration query response into the periods still to pay, then into a save request.
 * GetPeriods returns null for a failed response and a list otherwise. CreateRequest copies the
 * registered person from the same response and uses that list as the details.
 */
using MelraFen.Model;
using MelraFen.Model.TSJFModel;
using System.Collections.Generic;

namespace MelraFen
{
    /// <summary>
    /// 城乡居民养老特殊缴费：登记查询回执取待缴期次、生成保存请求（不含界面）
    /// </summary>
    public static class YangLaoTsjfHelper
    {
        /// <summary>
        /// 回执代码为"00000"时返回待缴期次（期次与保存明细同名字段逐一照抄），否则返回null，message为服务端信息
        /// </summary>
        public static List<PZXXLIST> GetPeriods(QUERY_TSJFYLAODJXX_Response result, out string message)
        {
            message = "";
            List<PZXXLIST> list = new List<PZXXLIST>();
            // Any code other than "00000", including null, counts as failure, and an empty server
            // message falls back to a fixed text.
            if (result.TSJF_JK_CODE != "00000")
            {
                message = string.IsNullOrEmpty(result.TSJF_JK_MESS) ? "交款失败" : result.TSJF_JK_MESS;
                return null;
            }
            // A successful response without the nested list gives an empty list, not null, so
            // callers can tell "no periods" apart from failure.
            if (result.TSJF_RDXX != null && result.TSJF_RDXX.lhjyDjxxList != null && result.TSJF_RDXX.lhjyDjxxList.djxx != null)
            {
                foreach (djxx item in result.TSJF_RDXX.lhjyDjxxList.djxx)
                {
                    PZXXLIST node = new PZXXLIST();
                    foreach (var p in typeof(PZXXLIST).GetProperties())
                    {
                        p.SetValue(node, SaveModelUtil.GetObjectValue(item, p.Name), null);
                    }
                    list.Add(node);
                }
            }
            return list;
        }

        /// <summary>
        /// 保存请求：登记人员信息取自回执DJ_ZRR，明细为查询所得的全部期次
        /// </summary>
        public static TSJF_SB_SAVE_Request CreateRequest(QUERY_TSJFYLAODJXX_Response result, List<PZXXLIST> periods)
        {
            TSJF_SB_SAVE_Request request = new TSJF_SB_SAVE_Request();
            // result.DJ_ZRR and periods must both be non-null, so pass only a list that GetPeriods
            // returned for a successful response.
            request.DJXH = result.DJ_ZRR.DJXH;
            request.NSRMC = result.DJ_ZRR.XM;
            request.NSRSBH = result.DJ_ZRR.NSRSBH;
            request.SFZJHM = result.DJ_ZRR.SFZJHM;
            request.SFZJLX_DM = result.DJ_ZRR.SFZJLX_DM;
            request.PZXXLIST = periods.ToArray();
            return request;
        }
    }
}
