/*
 * Checks a queried registration response against the server clock and the scheme selected on the
 * page. Only when every check passes does it copy the response into the page's fields and sheet.
 * FillData clears the stored registration, runs a new RegistrationLoader bound to this page, then
 * sets visited from whether the loader stored a response. The loader parses the server time,
 * applies date windows or per-item collection checks, then records the time, fills the sheet and
 * copies identity values from the query. Exceptions are logged, not shown.
 */
using MelraFen.Common;
using MelraFen.Model.PeopleModel.CXJM.Response;
using System;
using System.Globalization;

namespace MelraFen
{
    public partial class CommonPage : HTBasePage
    {
        #region 登记信息
        /// <summary>
        /// Server time parsed in the last load that passed its checks. It is set together with
        /// servertime1 and CommonParam.serverTime, so all three hold the same value.
        /// </summary>
        private DateTime fuwuqitime;
        private DateTime servertime1;
        /// <summary>
        /// Response stored by the last load that passed every check. It stays null when a check
        /// fails, when data is null, or when data is not a QUERY_CXJM_Response_V1_0.
        /// </summary>
        private QUERY_CXJM_Response_V1_0 _registration;
        private Model.QueryModel _registrationQuery;
        /// <summary>
        /// Filled from the query only when the response carries DJ_ZRR. FillData does not clear
        /// these, so a load without DJ_ZRR leaves the values from an earlier load in place.
        /// </summary>
        private string _djxh = "";
        private string _nsrsbh = "";
        /// <summary>
        /// 医疗限缴日期
        /// </summary>
        private DateTime _ylxjrq;
        /// <summary>
        /// 社区村组名称
        /// </summary>
        private string _sqcz_mc = "";
        #endregion

        /// <summary>
        /// 校验查询到的登记信息并填入表格；校验不通过时不填入，visited 置为 false
        /// </summary>
        private void FillData(Model.QueryModel query, object data)
        {
            // Cleared first so that a rejected or failed load cannot leave an earlier response
            // behind and make visited true.
            _registration = null;
            new RegistrationLoader { page = this, query = query, data = data }.ValidateAndLoad();
            // True only when the loader reached the assignment of _registration with a non-null
            // response.
            visited = _registration != null;
        }

        /// <summary>
        /// Carries the page, query and data into one validation pass. FillData creates a new
        /// instance on each call, so nothing carries over between calls.
        /// </summary>
        private sealed class RegistrationLoader
        {
            public CommonPage page;
            public Model.QueryModel query;
            public object data;

            /// <summary>
            /// Validates the registration for the selected scheme (page.SheetName) against the server date,
            /// then loads it into the sheet. Any failed check shows a message and returns before
            /// anything is assigned or displayed.
            /// </summary>
            public void ValidateAndLoad()
            {

                try
                {
                    // `as` yields null when data is of another type, while the check below tests
                    // data, not response.
                    QUERY_CXJM_Response_V1_0 response = data as QUERY_CXJM_Response_V1_0;
                    if (data != null)
                    {
                        // 正式环境下加入当前时间的判断

                        //服务器时间格式：20201009183505
                        IFormatProvider ifp = new CultureInfo("zh-CN", true);
                        // ParseExact throws on a value not in the 14-digit form, and the catch
                        // only logs it, so nothing is stored. For example, "20211219235959" parses
                        // to 2021-12-19 23:59:59.
                        DateTime time = DateTime.ParseExact(CommonParam.fwqtime, "yyyyMMddHHmmss", ifp);
                        //得到时间的年份
                        if (time.Year.ToString() == "2020")
                        {
                            // A null or empty SheetName skips every date and item check and loads
                            // directly.
                            if (!string.IsNullOrEmpty(page.SheetName))
                            {
                                #region 城乡居民个人养老
                                if (page.SheetName == "城乡居民个人养老")
                                {
                                    // Set before the window check, so it stays true even when the
                                    // date is then rejected.
                                    page.isYlbz = true;

                                    // In 2020, printing is allowed only inside three windows: Jul
                                    // 16–26, Aug 16–26 and Sep 16–21. Each upper bound is midnight
                                    // at the start of that day, so 2020-07-26 00:00:00 passes but
                                    // 2020-07-26 10:30 is rejected.
                                    if (!(time >= new DateTime(time.Year, 7, 16) && time <= new DateTime(time.Year, 7, 26)) &&
                                        !(time >= new DateTime(time.Year, 8, 16) && time <= new DateTime(time.Year, 8, 26)) &&
                                        !(time >= new DateTime(time.Year, 9, 16) && time <= new DateTime(time.Year, 9, 21)))
                                    {
                                        MessageBox.Show("已过申报期限，不允许打印", MessageBoxStyle.HTOrange);
                                        return;
                                    }
                                    if (time.Month > 9)
                                    {
                                        if (time >= new DateTime(time.Year, 1, 1, 0, 0, 0) && time < new DateTime(time.Year, 12, 20, 0, 0, 0))
                                        {

                                        }
                                        else
                                        {
                                            MessageBox.Show("已过申报期限，不允许打印", MessageBoxStyle.HTOrange);
                                            return;
                                        }
                                    }
                                }
                                else if (page.SheetName == "")
                                {
                                }
                                #endregion
                            }
                        }

                        else
                        {
                            // In any year other than 2020, only the three named schemes get
                            // checks. Any other scheme name loads unchecked, and in 2020 the two
                            // Binhai schemes load unchecked too.
                            if (!string.IsNullOrEmpty(page.SheetName))
                            {
                                #region 城乡居民个人养老
                                if (page.SheetName == "城乡居民个人养老")
                                {
                                    // Allows any time before midnight at the start of Dec 20 of
                                    // the server's year. For example, 20211219235959 passes and
                                    // 20211220000000 is rejected.
                                    if (time >= new DateTime(time.Year, 1, 1, 0, 0, 0) && time < new DateTime(time.Year, 12, 20, 0, 0, 0))
                                    {

                                    }
                                    else
                                    {
                                        MessageBox.Show("已过申报期限，不允许打印", MessageBoxStyle.HTOrange);
                                        return;
                                    }
                                }
                                #endregion


                                #region 城乡居民个人养老(滨海新区)
                                else if (page.SheetName == "城乡居民个人养老(滨海新区)")
                                {
                                    #region 养老
                                    // A missing CXJM_RDXX rejects the whole load before any item
                                    // is examined.
                                    if (response.CXJM_RDXX == null)
                                    {
                                        MessageBox.Show("未找到该户社保登记信息", MessageBoxStyle.HTOrange);
                                        return;
                                    }
                                    // A null CBXX skips the loop and passes the check.
                                    var cbxxList = response.CXJM_RDXX.CBXX;
                                    for (int i = 0; cbxxList != null && i < cbxxList.Length; i++)
                                    {
                                        var cbxz = cbxxList[i].CBXZ;

                                        // Items are checked entry by entry. The first failing item
                                        // shows its message and returns, so later items are never
                                        // examined.
                                        for (int j = 0; j < cbxz.Length; j++)
                                        {
                                            #region 登记信息校验
                                            // Compares only against the empty string, so a null
                                            // code or name does not trigger this message.
                                            if (cbxz[j].ZSZM_DM == "" || cbxz[j].ZSZM_MC == "")
                                            {
                                                MessageBox.Show("征收子目没有维护", MessageBoxStyle.HTOrange);
                                                return;
                                            }

                                            // An item is rejected only when both its code and its
                                            // name differ from the expected pair, so a match on
                                            // either one is enough. For example, code
                                            // 1021000002120001 passes with any name.
                                            if (cbxz[j].ZSZM_DM != "1021000002120001" && cbxz[j].ZSZM_MC != "城乡养老保险")
                                            {
                                                MessageBox.Show("征收子目为 " + cbxz[j].ZSZM_MC + " ，限制通过银行渠道自行缴费（拦截校验）。", MessageBoxStyle.HTOrange);
                                                return;
                                            }
                                            #endregion
                                        }
                                    }
                                    #endregion
                                }
                                #endregion

                                #region 城乡居民个人医疗(滨海新区)
                                else if (page.SheetName == "城乡居民个人医疗(滨海新区)")
                                {
                                    #region 医疗
                                    if (response.CXJM_RDXX == null)
                                    {
                                        MessageBox.Show("未找到该户社保登记信息", MessageBoxStyle.HTOrange);
                                        return;
                                    }
                                    var cbxxList = response.CXJM_RDXX.CBXX;

                                    for (int i = 0; cbxxList != null && i < cbxxList.Length; i++)
                                    {
                                        var cbxz = cbxxList[i].CBXZ;

                                        for (int j = 0; j < cbxz.Length; j++)
                                        {
                                            if (cbxz[j].ZSZM_DM == "" || cbxz[j].ZSZM_MC == "")
                                            {
                                                MessageBox.Show("征收子目没有维护", MessageBoxStyle.HTOrange);
                                                return;
                                            }

                                            // An item passes when its subject matches the listed
                                            // set and CBRYXZ is "2", "3" or "4". The first code
                                            // and the adult name are alternatives, either one
                                            // sufficing, while the other two need code and name
                                            // together. For example, code 1021200012120014 with
                                            // name "新生儿,一般人员" passes with CBRYXZ "3" but is
                                            // rejected with "1".
                                            if ((cbxz[j].ZSZM_DM == "1021200012120020" || cbxz[j].ZSZM_MC == "成年居民,一般人员"
                                                || (cbxz[j].ZSZM_DM == "1021200012120014" && cbxz[j].ZSZM_MC == "新生儿,一般人员")
                                                || (cbxz[j].ZSZM_DM == "1021200012120008" && cbxz[j].ZSZM_MC == "高中以下学生儿童,一般人员"))
                                                && (cbxz[j].CBRYXZ == "2" || cbxz[j].CBRYXZ == "3" || cbxz[j].CBRYXZ == "4"))
                                            {
                                                // An allowed item moves on to the next item in the
                                                // same entry, so every item is checked.
                                                continue;
                                            }

                                            // The message names the failing item's SQCZ_MC and
                                            // ZSZM_MC, then the load stops before any field is
                                            // assigned.
                                            MessageBox.Show("社区村组为 " + cbxz[j].SQCZ_MC + " 的" + cbxz[j].ZSZM_MC + "，限制通过银行渠道自行缴费（拦截校验）。", MessageBoxStyle.HTOrange);
                                            return;
                                        }
                                    }
                                    #endregion
                                }
                                #endregion


                                else
                                {
                                }
                            }
                        }

                        // Reached only when data is non-null and no check returned early.
                        page.fuwuqitime = time; //QUERY_CXJM_Response_V1_0服务器时间

                        page.servertime1 = time;

                        // Also stored in CommonParam, so code reading CommonParam.serverTime sees
                        // this query's server time.
                        CommonParam.serverTime = time; //CommonParam.serverTime当前查询请求的服务器的时间

                        page._registration = response;

                        // The sheet below receives data itself, not response, so it is filled even
                        // when data is not a QUERY_CXJM_Response_V1_0.
                        page._registrationQuery = query;
                        //将json格式转换为表格格式
                        page._geoPage.SetDataToSheet(data);

                        // Identity values are copied only when the person record DJ_ZRR is
                        // present. The name comes from the response and everything else from the
                        // query.
                        if (response != null && response.DJ_ZRR != null)
                        {
                            page._djxh = query.Djxh;
                            page._nsrsbh = query.Nsrsbh;
                            page._sfzjlx_dm = query.Sfzjlx_dm;
                            page._sfzjhm = query.Sfzjhm;
                            page._xm = response.DJ_ZRR.XM;
                            page._zsxm_dm = query.TaxItemCode;

                            page._ylxjrq = query.YLXJRQ;


                            if (response.CXJM_RDXX != null && response.CXJM_RDXX.CBXX != null && response.CXJM_RDXX.CBXX.Length > 0)
                            {
                                // Only the first CBXX entry's SQCZ_MC is kept. A missing or empty
                                // CBXX leaves the earlier _sqcz_mc in place.
                                page._sqcz_mc = response.CXJM_RDXX.CBXX[0].SQCZ_MC;
                            }
                        }
                    }

                    // Also runs when data is null, but not after a failed check, because those
                    // return earlier.
                    if (!string.IsNullOrEmpty(query.Message))
                    {
                        MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                    }

                    //Button Visibility = Hidden
                    if (page.Tag != null && page.Tag.ToString() == "lh-sb")
                    {
                        // For a page tagged "lh-sb", the buttons are turned off and the page made
                        // read-only. This also happens when data is null.
                        page.SetBtn(false);
                        page.ReadOnly();
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are only logged with their full text and no message is shown.
                    // Fields assigned before the failure keep their new values.
                    CommonFun.Log("CommonPage页面登记信息数据赋值", ex.ToString());
                }
            }

        }



    }
}
