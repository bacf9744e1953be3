/*
 * Handles the flexible-employment part of the personal declaration sheet. A registration response
 * enters through SetDataToSheet, which routes it to SetLHJYToSheet. That method keeps the response
 * in _lhjy, expands it with GetLHJYItems into one row per month and insurance item, and tags each
 * row with its item. GetReportData later reads the rows back, rechecks and recomputes bases and
 * amounts, and builds the save request from _lhjy, so it can succeed only after a successful fill.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using lhjyModel = MelraFen.Model.lhjyModel;

namespace MelraFen
{
    /// <summary>
    /// 灵活就业人员申报：登记回执（QUERY_SBF_LHJY_DJXX）填表，所选行生成申报保存请求（SBF_LHJY_YJFKPZBC）
    /// </summary>
    public partial class HTPersonalLHRCSheet
    {
        /// <summary>
        /// 申报类型：1日常申报 2补缴申报 3日常申报（缓缴） 4补缴申报（缓缴），随登记查询和保存请求上送
        /// </summary>
        public string Sblx = "1";
        /// <summary>
        /// 申报月份（LhjyRyRcSbWindow中所选），每个参保险种每月一行
        /// </summary>
        public List<DateTime> Months = new List<DateTime>();
        /// <summary>
        /// 已填入表中的登记回执，保存时取表头信息
        /// </summary>
        private QUERY_LHJYDJXX_Response _lhjy = null;

        /// <summary>
        /// 回执成功（SBDJ_SBF_CODE为00000且LHJY_BZ为Y）返回空串，否则返回服务端信息
        /// </summary>
        public static string GetLHJYError(QUERY_LHJYDJXX_Response map)
        {
            // Success needs both conditions. LHJY_BZ is compared ignoring case, so "y" also
            // passes.
            if (map.SBDJ_SBF_CODE == "00000" && string.Equals(map.LHJY_BZ, "Y", StringComparison.OrdinalIgnoreCase))
                return "";
            // The message is chosen by priority. If SBDJ_SBF_CODE is not "00000", SBDJ_SBF_MESS is
            // returned. Otherwise the flag failed, and LHJY_JK_MESS is preferred, then
            // LHJY_SBF_MESS, then the fixed text.
            string mess = map.SBDJ_SBF_CODE != "00000" ? map.SBDJ_SBF_MESS : (string.IsNullOrEmpty(map.LHJY_JK_MESS) ? map.LHJY_SBF_MESS : map.LHJY_JK_MESS);
            return string.IsNullOrEmpty(mess) ? "未查询到灵活就业人员登记信息" : mess;
        }

        /// <summary>
        /// 申报明细：按月份、再按参保险种排列（凭证按月份分组），只取开始缴费月份至停止缴费月份之间的月份
        /// </summary>
        public List<lhjyModel.PZXXLIST> GetLHJYItems(QUERY_LHJYDJXX_Response map)
        {
            // Insurance items from every registration and every insured record are flattened into
            // one list. Each selected month therefore yields one candidate row per item across all
            // of them.
            List<lhjyCbxz> cbxzList = new List<lhjyCbxz>();
            foreach (djxx dj in map.LHJY_RDXX.lhjyDjxxList.djxx)
                foreach (lhjyCbxx cb in dj.lhjyCbxxList.lhjyCbxx)
                    cbxzList.AddRange(cb.lhjyCbxzList.lhjyCbxz);

            IFormatProvider provider = new CultureInfo("zh-CN", true);
            List<lhjyModel.PZXXLIST> items = new List<lhjyModel.PZXXLIST>();
            // Months are sorted here, so rows come out in month order whatever order the caller
            // set.
            foreach (DateTime m in Months.OrderBy(d => d))
            {
                foreach (lhjyCbxz xz in cbxzList)
                {
                    DateTime ks, tz;
                    // A month earlier than the start month, or later than the stop month, is
                    // skipped. A value that doesn't parse as yyyy-MM sets no bound on that side.
                    if (DateTime.TryParseExact(xz.ksjfyf, "yyyy-MM", provider, DateTimeStyles.None, out ks) && m < ks)
                        continue;
                    if (DateTime.TryParseExact(xz.tzjfyf, "yyyy-MM", provider, DateTimeStyles.None, out tz) && m > tz)
                        continue;
                    // Only the calendar month is passed, so the choice of base ignores the year.
                    string jfjs = GetJFJS(map.CSXX, xz.zsxmDm, m.Month);
                    items.Add(new lhjyModel.PZXXLIST
                    {
                        TaxItemCode = xz.zsxmDm, ZSXM_MC = xz.zsxmMc, TaxSubItemCode = xz.zspmDm, ZSPM_MC = xz.zspmMc, ZSZM_DM = xz.zszmDm, ZSZM_MC = xz.zszmMc,
                        PersonnelCategory = xz.RYLB, InsuredSpecialCategoryCode = xz.rytsLb, StartPaymentMonth = xz.ksjfyf, AdjustPaymentMonth = xz.tzjfyf,
                        RegularPaymentMonth = xz.YBRY_ZCYF, SupplementPaymentMonth = xz.YBRY_BJYF,
                        JFJS = jfjs, JFBL = xz.JFBL, YJFE = GetYJFE(jfjs, xz.JFBL), JFNY = m.ToString("yyyyMM")
                    });
                }
            }
            return items;
        }

        /// <summary>
        /// 缴费基数：调整月份（TZYF，只比月份，同凭证拆分）之前用原基数（Y_）；养老（10210）取一般人员养老基数下限，
        /// 其余险种取一般人员医疗基数下限；一般人员基数为空时取补贴人员基数下限
        /// </summary>
        private static string GetJFJS(CSXX cs, string zsxmDm, int month)
        {
            int tzyf;
            // The Y_ values apply only when TZYF parses and the month is before it. With TZYF "7",
            // month 6 takes the Y_ bases and month 7 onward takes the current ones. An empty TZYF
            // always selects the current bases.
            bool y = int.TryParse(cs.TZYF, out tzyf) && month < tzyf;
            string js = zsxmDm == "10210" ? (y ? cs.Y_YBRY_YLAOBXJS_XX : cs.YBRY_YLAOBXJS_XX) : (y ? cs.Y_YBRY_YLBXJS_XX : cs.YBRY_YLBXJS_XX);
            // An empty general base falls through to the subsidy base of the same period, old or
            // current.
            return string.IsNullOrEmpty(js) ? (y ? cs.Y_BTRY_BXJS_XX : cs.BTRY_BXJS_XX) : js;
        }

        /// <summary>
        /// 应缴费额 = 缴费基数 × 缴费比例，保留两位（同凭证的逐行计算）
        /// </summary>
        private static string GetYJFE(string jfjs, string jfbl)
        {
            decimal js, bl;
            // If either value fails to parse, the amount is an empty string rather than zero.
            if (!decimal.TryParse(jfjs, out js) || !decimal.TryParse(jfbl, out bl))
                return "";
            // Math.Round without a mode rounds halves to even. So 4000 × 0.2 gives 800.00, and
            // 0.125 would give 0.12.
            return Math.Round(js * bl, 2).ToString("0.00");
        }

        /// <summary>
        /// 模板中动态项name所在列，没有时为-1
        /// </summary>
        private int GetDynamicColumn(unvell.ReoGrid.Worksheet sheet, string name)
        {
            // name is compared with the upper-cased configured value, so callers must pass it in
            // upper case. No match leaves Key null and gives -1.
            string address = _dicJDMCDynamic.FirstOrDefault(d => d.Value.ToUpper() == name).Key;
            return address == null ? -1 : sheet.GetCell(address).Column;
        }

        /// <summary>
        /// 灵活就业明细行的应缴费额随表中缴费基数重算
        /// </summary>
        private void CalcLHJY(unvell.ReoGrid.Worksheet sheet)
        {
            int jfjsCol = GetDynamicColumn(sheet, "JFJS");
            int yjfeCol = GetDynamicColumn(sheet, "YJFE");
            // The loop condition ends the loop at once when no response is loaded or either column
            // is missing. EndAddRow is exclusive.
            for (int i = StartAddRow; _lhjy != null && jfjsCol >= 0 && yjfeCol >= 0 && i < EndAddRow; i++)
            {
                // Only rows whose column 0 Tag holds an item are recalculated, using the base
                // currently in the sheet and the item's stored rate.
                lhjyModel.PZXXLIST item = sheet.GetCell(i, 0).Tag as lhjyModel.PZXXLIST;
                if (item != null)
                    sheet[i, yjfeCol] = GetYJFE(Convert.ToString(sheet[i, jfjsCol]), item.JFBL);
            }
        }

        /// <summary>
        /// 登记回执填表：固定项依次取回执、人员、社保登记、参数、首个登记和参保信息的同名项；每条明细一行，
        /// 第0列（勾选）Tag存明细，第1列为序号。回执有错误时不填
        /// </summary>
        private void SetLHJYToSheet(unvell.ReoGrid.Worksheet sheet, QUERY_LHJYDJXX_Response map)
        {
            // Cleared first, so a failed response leaves no earlier header behind for
            // GetReportData.
            _lhjy = null;
            if (GetLHJYError(map) != "")
                return;
            _lhjy = map;
            SetEndAddRow(sheet);
            // Only the first registration and its first insured record feed the fixed cells, even
            // though GetLHJYItems reads items from all of them.
            djxx dj = map.LHJY_RDXX.lhjyDjxxList.djxx[0];
            object[] sources = { map, map.DJ_ZRR, map.DJ_SBF, map.CSXX, dj, dj.lhjyCbxxList.lhjyCbxx[0] };
            foreach (string key in _dicJDMCFixed.Keys)
            {
                string jdmc = _dicJDMCFixed[key];
                unvell.ReoGrid.Cell cell = sheet.GetCell(key);
                if (cell == null)
                    continue;
                // The first source with a non-null value wins, in array order. A name present on
                // the response itself therefore hides the same name on DJ_ZRR and the later
                // sources.
                object value = sources.Select(s => SaveModelUtil.GetObjectValue(s, jdmc)).FirstOrDefault(v => v != null);
                cell.Data = value == null ? null : CommonFun.GetRDXXValue(jdmc, CommonFun.GetValueFromCode(jdmc, value.ToString()));
                // Fixed cells are locked after filling, including those that found no value.
                cell.IsReadOnly = true;
            }

            List<lhjyModel.PZXXLIST> items = GetLHJYItems(map);
            for (int i = 0; i < items.Count; i++)
            {
                // The first item uses the template row itself. Every later item first calls AddRow
                // with the previous item's index to make room.
                if (i >= 1)
                    AddRow(sheet, i - 1);
                foreach (string key in _dicJDMCDynamic.Keys)
                {
                    string jdmc = _dicJDMCDynamic[key].ToUpper();
                    // Template cell positions stay fixed, so item i is written i rows below each
                    // dynamic template cell.
                    unvell.ReoGrid.Cell fcell = sheet.GetCell(key);
                    object value = SaveModelUtil.GetObjectValue(items[i], jdmc);
                    // 缴费年月显示为"yyyy年MM月"
                    sheet[fcell.Row + i, fcell.Column] = jdmc == "JFNY" ? CommonFun.GetValueFromCode("SSSQ_Q", items[i].JFNY) : value;
                }
                // Column 0's Tag holds the item object itself, which GetReportData and CalcLHJY
                // read back. Column 1 gets a one-based sequence number.
                sheet.GetCell(_startAddRow + i, 0).Tag = items[i];
                sheet[_startAddRow + i, 1] = i + 1;
            }

            foreach (string key in _dicJDMCMove.Keys)
            {
                unvell.ReoGrid.Cell cell = sheet.GetCell(key);
                // Footer cells sit below the detail block, so each is shifted down by items.Count
                // - 1 rows. Math.Max keeps an empty item list from moving them up.
                cell = sheet.GetCell(cell.Row + Math.Max(items.Count - 1, 0), cell.Column);
                // Only the office, handler and date names are filled; any other name in the move
                // map leaves its cell as it is.
                switch (_dicJDMCMove[key].ToUpper())
                {
                    case "SLSWJG":
                        cell.Data = CommonParam.UserInfo.ZGSWJG_MC;
                        break;
                    case "SLR":
                        cell.Data = CommonParam.UserInfo.XM;
                        break;
                    case "SLRQ":
                        cell.Data = DateTime.Now.ToString("yyyy年MM月dd日");
                        break;
                }
            }
            Calc(sheet);
        }

        /// <summary>
        /// 灵活就业登记回执由SetLHJYToSheet填表，其余照旧由SetCXJMToSheet填表（两者分开，灵活就业填表不经过含提示框的方法）
        /// </summary>
        public override void SetDataToSheet(unvell.ReoGrid.Worksheet sheet, object data)
        {
            // Any data that isn't a QUERY_LHJYDJXX_Response, including null, goes to
            // SetCXJMToSheet.
            QUERY_LHJYDJXX_Response map = data as QUERY_LHJYDJXX_Response;
            if (map != null)
                SetLHJYToSheet(sheet, map);
            else
                SetCXJMToSheet(sheet, data);
        }

        /// <summary>
        /// 申报保存请求：第0列勾选的行，缴费基数取表中（须为整数），应缴费额按基数×比例重算，费额合计为其和；
        /// 表头取登记回执。请求写入upload的文件并放入upload.Tag；无登记信息、未选行或基数不对时Result为false
        /// </summary>
        public override UpLoadFiles GetReportData(unvell.ReoGrid.Worksheet sheet, UpLoadFiles upload)
        {
            // _lhjy is set only by a successful SetLHJYToSheet, so this stops any save before a
            // valid query.
            if (_lhjy == null)
            {
                upload.Result = false;
                upload.Error = "请先查询灵活就业人员登记信息";
                return upload;
            }
            int jfjsCol = GetDynamicColumn(sheet, "JFJS");
            List<lhjyModel.PZXXLIST> list = new List<lhjyModel.PZXXLIST>();
            // i is an offset from _startAddRow, so the row number i + 1 in the error matches the
            // sequence number in column 1.
            foreach (int i in traversalRow(sheet))
            {
                lhjyModel.PZXXLIST item = sheet.GetCell(_startAddRow + i, 0).Tag as lhjyModel.PZXXLIST;
                if (item == null)
                    continue;
                // With no JFJS column the item's computed base is used. Otherwise the trimmed text
                // from the sheet must parse as an int, so "4000.00" is rejected.
                string jfjs = jfjsCol < 0 ? item.JFJS : Convert.ToString(sheet[_startAddRow + i, jfjsCol]).Trim();
                int js;
                if (!int.TryParse(jfjs, out js))
                {
                    upload.Result = false;
                    upload.Error = "第" + (i + 1) + "行缴费基数须为整数";
                    return upload;
                }
                // The tagged item is updated in place, so the sheet's row objects keep the saved
                // base and amount afterwards.
                item.JFJS = jfjs;
                item.YJFE = GetYJFE(jfjs, item.JFBL);
                list.Add(item);
            }
            // list stays empty when no yielded row carried an item.
            if (list.Count == 0)
            {
                upload.Result = false;
                upload.Error = "请勾选要申报的月份";
                return upload;
            }

            // Header fields come from the first registration, its first insured record, and that
            // record's first insurance item.
            djxx dj = _lhjy.LHJY_RDXX.lhjyDjxxList.djxx[0];
            lhjyCbxx cb = dj.lhjyCbxxList.lhjyCbxx[0];
            CSXX cs = _lhjy.CSXX;
            // FEHJ is the sum of the recomputed row amounts with two decimals. For example, rows
            // of 800.00 and 120.00 give 920.00.
            lhjyModel.LHJY_SB_SAVE_Request request = new lhjyModel.LHJY_SB_SAVE_Request
            {
                DeclarationType = Sblx, RegistrationNo = _lhjy.DJ_SBF.DJXH, TaxpayerId = _lhjy.DJ_ZRR.NSRSBH, NSRMC = _lhjy.DJ_ZRR.XM,
                SFZJLX_DM = _lhjy.DJ_ZRR.SFZJLX_DM, SFZJHM = _lhjy.DJ_ZRR.SFZJHM,
                DeclaringAgencyCode = cb.sbjbjgDm, SBJBJG_MC = cb.sbjbjgMc, LHJYSBBH = cb.lhjysbbm, DeclarationNumber = cb.sbhm,
                ZGSWJG_DM = dj.zgswjgDm, ZGSWJG_MC = dj.zgswjgMc, TaxBureauDeptCode = dj.zgswksDm, PlanningRegionCode = cb.lhjyCbxzList.lhjyCbxz[0].tcqBm,
                RegularPensionBaseUpper = cs.YBRY_YLAOBXJS_SX, RegularPensionBaseLower = cs.YBRY_YLAOBXJS_XX, RegularMedicalBaseLower = cs.YBRY_YLBXJS_XX,
                RegularMedicalAmount = cs.YBRY_YLBXDE, BTRY_BXJS_XX = cs.BTRY_BXJS_XX, BTRY_YLBXDE = cs.BTRY_YLBXDE,
                PriorRegularPensionBaseUpper = cs.Y_YBRY_YLAOBXJS_SX, PriorRegularPensionBaseLower = cs.Y_YBRY_YLAOBXJS_XX, PriorRegularMedicalBaseLower = cs.Y_YBRY_YLBXJS_XX,
                Y_BTRY_BXJS_XX = cs.Y_BTRY_BXJS_XX, XJRQ = cs.XJRQ, TZYF = cs.TZYF, Handler = CommonParam.UserInfo.XM,
                FEHJ = list.Sum(p => decimal.Parse(p.YJFE)).ToString("0.00"), PZXXLIST = list.ToArray()
            };

            // The request is serialized to BaseDirectory + DirName + Filename, and the folder is
            // created first if needed. The same object is also kept in Tag for printing.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
            }
            CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
            CommonFun.SetXmlFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
            upload.Djxh = request.RegistrationNo;
            upload.Nsrsbh = request.TaxpayerId;
            upload.SBJKYH = cs.SBJKYH;
            upload.Tag = request;
            return upload;
        }
    }
}
