/*
 * Shared plumbing for the query pages: a role check that may lock the taxpayer-ID box, a two-stage
 * request runner, a grid binder and an Excel exporter. A page builds an UpLoadFiles and a ROOT
 * XmlTreeNode and passes them to Send. In the done callback it reads upload.Result and
 * upload.ResponseStr, often by handing them to ShowRows. Output reads back whatever rows the grid
 * currently shows, so it serves both DataView sources from ShowRows and model arrays bound
 * directly. The class holds no state; everything travels through the UpLoadFiles instance the
 * caller owns.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Controls;
using MelraFen.Common;
using MelraFen.Model;

namespace MelraFen
{
    /// <summary>
    /// 查询页面共用：角色锁定纳税人识别号、经 MyProgress 发送请求、显示应答行、导出表格。
    /// </summary>
    public static class HTQueryHelper
    {
        /// <summary>
        /// SA、A、U 可输入任意纳税人识别号；其他角色或角色为空时锁定为登录用户的纳税人识别号。
        /// </summary>
        public static void LockNsrsbh(TextBox txt)
        {
            string role = CommonParam.UserInfo.USER_ROLE;
            // The role check is case-insensitive through ToUpper, so "sa" keeps the box editable
            // while "B" or a null role locks it. An allowed role leaves the box as it was; it is
            // not re-enabled here.
            if (string.IsNullOrEmpty(role) || (role.ToUpper() != "SA" && role.ToUpper() != "A" && role.ToUpper() != "U"))
            {
                txt.IsEnabled = false;
                txt.Text = CommonParam.UserInfo.NSRSBH;
            }
        }

        /// <summary>
        /// 后台发送请求，完成后回调 done，由其读取 upload.Result 与 upload.ResponseStr。
        /// </summary>
        public static void Send(string label, UpLoadFiles upload, XmlTreeNode xmlTreeNode, dojob done)
        {
            // The first delegate receives the BackgroundWorker and performs the request. The
            // second wraps the caller's done callback, so every page shares the same logging and
            // failure message.
            MyProgress progress = new MyProgress("正在读取查询信息,请等待...", new dojob(obj =>
            {
                try
                {
                    (obj as BackgroundWorker).ReportProgress(0, "正在读取查询信息，请等待...");
                    HttpCommon.SetReport(upload, xmlTreeNode);
                    using (HttpHelper helper = new HttpHelper(label, upload))
                    {
                        helper.GetFromServer();
                    }
                    (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                }
                catch (Exception ex)
                {
                    // Request failures are logged and not rethrown, so done is reached the same
                    // way after a failed request. It must judge success from upload.Result, not
                    // from an exception.
                    CommonFun.Log(label + "请求发生异常", ex.ToString());
                }
            }), new dojob(obj =>
            {
                try
                {
                    done(obj);
                }
                catch (Exception ex)
                {
                    // Any exception in done, such as a parse error on the reply, ends here, so
                    // callbacks need no try block of their own.
                    CommonFun.Log(label + "数据赋值发生异常", ex.ToString());
                    MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                }
            }), true);
            progress.Start();
        }

        /// <summary>
        /// 应答的 ROW 行显示到表格；请求失败或没有行时显示“暂无数据”。
        /// </summary>
        public static void ShowRows(UpLoadFiles upload, DataGrid dg, Label lblNoOne)
        {
            // A failed request yields an empty table with no rows, so the grid clears and the
            // no-data label shows; a successful reply with no ROW elements ends the same way.
            DataTable dt = upload.Result ? CommonFun.GetDTFromXml(upload.ResponseStr, "ROW") : new DataTable();
            dg.ItemsSource = dt.DefaultView;
            lblNoOne.Visibility = dt.Rows.Count > 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// 把表格当前显示的行按列标题导出为 Excel。
        /// </summary>
        public static void Output(DataGrid dg, string fileName)
        {
            try
            {
                DataTable dt = new DataTable();
                // Only bound columns become export columns, named by their headers. Two bound
                // columns with the same header make Columns.Add throw, which ends in the
                // export-failed message.
                foreach (DataGridColumn column in dg.Columns)
                {
                    if (column is DataGridBoundColumn)
                    {
                        dt.Columns.Add(column.Header.ToString());
                    }
                }
                // dg.Items follows the grid's current view, so the export keeps the on-screen
                // order and the rows shown.
                foreach (object item in dg.Items)
                {
                    DataRow dr = dt.NewRow();
                    foreach (DataGridColumn column in dg.Columns)
                    {
                        DataGridBoundColumn bound = column as DataGridBoundColumn;
                        if (bound == null)
                        {
                            continue;
                        }
                        // The binding path names the field. A DataRowView item is read by that
                        // column name; any other item is read through reflection by the public
                        // property of that name.
                        string path = (bound.Binding as System.Windows.Data.Binding).Path.Path;
                        DataRowView drv = item as DataRowView;
                        dr[column.Header.ToString()] = drv != null ? drv[path] : item.GetType().GetProperty(path).GetValue(item, null);
                    }
                    dt.Rows.Add(dr);
                }
                // With no rows the save dialog is never opened.
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("暂无数据", MessageBoxStyle.HTOrange);
                    return;
                }
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.FileName = fileName;
                sfd.DefaultExt = ".xls|.xlsx";
                sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                // Cancelling the dialog returns without any message.
                if (sfd.ShowDialog() == true)
                {
                    ExcelHelper.TableToExcel(dt, sfd.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("导出" + fileName + "发生异常", ex.ToString());
                MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
            }
        }
    }
}
