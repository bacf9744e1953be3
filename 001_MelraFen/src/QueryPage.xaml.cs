/*
 * Runs remote queries of declaration records and shows the results in a ReoGrid spreadsheet. The
 * key passed to the constructor picks one HTSBQueryPage implementation and sets which filter
 * inputs are visible. Initial then connects that object to the grid and main window, and fills the
 * project dropdown from the local db4o database. The query button copies the visible filters into
 * an SBQueryModel, runs the request and parse inside a progress dialog, then writes the result to
 * the grid and locks it. Each HTSBQuerySheet subclass pairs a template .rgf file with one request
 * type, one XML response model and one row-filling routine.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.VirtualModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input.Manipulations;
using System.Windows.Threading;
using unvell.ReoGrid;
using unvell.ReoGrid.Events;
using unvell.ReoGrid.Views;
using unvell.ReoGrid.Main;
using unvell.ReoGrid.Formula;
using unvell.ReoGrid.DataFormat;
using unvell.ReoGrid.Helper;
using Db4objects.Db4o;
using unvell.ReoGrid.IO;
using unvell.ReoGrid.Data;
using System.Xml.Serialization;
using unvell.ReoGrid.Print;
using System.Windows.Xps.Serialization;
using System.Windows.Xps;
namespace MelraFen
{
    /// <summary>
    /// QueryPage.xaml 的交互逻辑
    /// </summary>
    public partial class QueryPage : HTBasePage
    {
        /// <summary>
        /// Set only by the key constructor. It is null after the parameterless constructor or for
        /// an unrecognised key, so Initial, print and query all depend on a valid key.
        /// </summary>
        HTSBQueryPage _queryPage = null;



        public QueryPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() matters because GetQueryPage sets the visibility of XAML controls,
        /// which exist only after InitializeComponent.
        /// </summary>
        public QueryPage(string key)
            : this()
        {
            this.Tag = key;
            _queryPage = GetQueryPage(key);
        }

        

        /// <summary>
        /// Must run after the key constructor, since every step after the first goes through
        /// _queryPage.
        /// </summary>
        public override void Initial()
        {
            rgCell.CurrentWorksheet.SelectionMode = WorksheetSelectionMode.Cell;
            _queryPage.RgControl = rgCell;
            _queryPage.MainWindow = this.MainWindow;          
            _queryPage.Init();

            // ToList reads every code into memory before the container is closed on the next line.
            IObjectContainer dbs = DBHelper.GetDBS();
            List<ZSPMDMBCode> allCodes = dbs.Query<ZSPMDMBCode>().ToList();
            dbs.Close();
            List<ZSPMDMBCode> ZSXMDMS = new List<ZSPMDMBCode>();
            // Removes duplicate project codes and keeps the name from the first occurrence of
            // each. For example, (01,A), (01,B), (02,C) gives the two entries (01,A) and (02,C).
            foreach (var item in allCodes)
            {
                if (ZSXMDMS.Count(c => c.ZSXM_DM == item.ZSXM_DM) == 0)
                {
                    ZSPMDMBCode code = new ZSPMDMBCode();
                    code.ZSXM_DM = item.ZSXM_DM;
                    code.ZSXMMC = item.ZSXMMC;
                    ZSXMDMS.Add(code);
                }
            }
            // The dropdown shows ZSXMMC and yields ZSXM_DM as SelectedValue, which the query
            // handler copies into query.ZSXM_DM.
            txtZSXM.cbxJG.ItemsSource = ZSXMDMS;
            txtZSXM.cbxJG.DisplayMemberPath = "ZSXMMC";
            txtZSXM.cbxJG.SelectedValuePath = "ZSXM_DM";
        }

        private HTSBQueryPage GetQueryPage(string key)
        {
            HTSBQueryPage result = null;
            // "lh-cx" shows the registration-number box and the date pickers, while "xn-cx" and
            // "cx-cx" show taxpayer ID, project and dates. Any other key returns null and leaves
            // the visibility set in XAML.
            switch (key)
            {
                case "lh-cx":
                    result = new HTSBQueryLHJYPage();
                    txtNSRSBH.Visibility = System.Windows.Visibility.Collapsed;
                    txtZSXM.Visibility = System.Windows.Visibility.Collapsed;
                    txtXM.Visibility = System.Windows.Visibility.Collapsed;

                    dpStart.Visibility = System.Windows.Visibility.Visible;
                    dpEnd.Visibility = System.Windows.Visibility.Visible;
                    txtDJXH.Visibility = System.Windows.Visibility.Visible;
                    txtZGSWSKFJ_DM.Visibility = System.Windows.Visibility.Collapsed;

                    break;
                case "xn-cx":
                    result = new HTSBQueryXNHPage();
                    txtNSRSBH.Visibility = System.Windows.Visibility.Visible;
                    txtZSXM.Visibility = System.Windows.Visibility.Visible;
                    txtXM.Visibility = System.Windows.Visibility.Collapsed;

                    dpStart.Visibility = System.Windows.Visibility.Visible;
                    dpEnd.Visibility = System.Windows.Visibility.Visible;
                    txtDJXH.Visibility = System.Windows.Visibility.Collapsed;
                    txtZGSWSKFJ_DM.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case "cx-cx":
                    result = new HTSBQueryCXJMPage();
                    txtNSRSBH.Visibility = System.Windows.Visibility.Visible;
                    txtZSXM.Visibility = System.Windows.Visibility.Visible;
                    txtXM.Visibility = System.Windows.Visibility.Collapsed;

                    dpStart.Visibility = System.Windows.Visibility.Visible;
                    dpEnd.Visibility = System.Windows.Visibility.Visible;
                    txtDJXH.Visibility = System.Windows.Visibility.Collapsed;
                    txtZGSWSKFJ_DM.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }
            return result;            
        }

        private void HTGeoPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Walks two levels into the grid control's children to reach a Grid and fixes its
                // width at 300. If that layout differs, the cast or index fails and the error is
                // only logged.
                var grid = (((this.rgCell as Panel).Children[0] as Panel).Children[0] as System.Windows.Controls.Grid);
                grid.Width = 300;
            }
            catch (Exception ex)
            {
                CommonFun.Log("QueryPage页面加载", ex.ToString());
            }
        }


        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _queryPage.Print(MainWindow);
            }
            catch (Exception ex)
            {
                CommonFun.Log("QueryPage页面打印", ex.ToString());
            }
        }

        /// <summary>
        /// Locks editing only on the worksheet that is current when this runs.
        /// </summary>
        private void ReadOnly()
        {
            try
            {
                this.rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
            }
            catch (Exception ex)
            {
                CommonFun.Log("QueryPage页面只读操作", ex.ToString());
            }
        }



        private void btnQueryCXJM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SBQueryModel query = new SBQueryModel();
                // Only visible inputs are read, so hidden filters stay unset in the model. A
                // visible taxpayer ID is required and an empty one stops the query with a message.
                if (this.txtNSRSBH.Visibility == System.Windows.Visibility.Visible)
                {
                    if (string.IsNullOrEmpty(this.txtNSRSBH.Text.Trim()))
                    {
                        MessageBox.Show("请输入纳税人识别号", MessageBoxStyle.HTOrange);
                        return;
                    }
                    query.Nsrsbh = this.txtNSRSBH.Text.Trim();
                }

                if (this.txtDJXH.Visibility == System.Windows.Visibility.Visible)
                {
                    query.SBDJXH = this.txtDJXH.Text.Trim();
                }
                if (this.txtXM.Visibility == System.Windows.Visibility.Visible)
                {
                    query.XM = this.txtXM.Text.Trim();
                }
                // With no project selected, ZSXM_DM is left unset rather than sent as a value.
                if (this.txtZSXM.Visibility == System.Windows.Visibility.Visible && this.txtZSXM.cbxJG.SelectedValue != null)
                {
                    if (this.txtZSXM.cbxJG.SelectedValue != null)
                    {
                        query.ZSXM_DM = this.txtZSXM.cbxJG.SelectedValue.ToString();
                    }
                    else
                    {
                        query.ZSXM_DM = "";
                    }
                }
                if (this.txtZGSWSKFJ_DM.Visibility == System.Windows.Visibility.Visible)
                {
                    query.ZGSWSKFJ_DM = this.txtZGSWSKFJ_DM.Text.Trim();
                }
                // A date is copied only when one is picked. NDQ gets its four-digit year and SSSQQ
                // gets the yyyy-MM-dd form; the end date fills NDZ and SSSQZ the same way.
                if (this.dpStart.Visibility == System.Windows.Visibility.Visible && this.dpStart.SelectedDate.HasValue)
                {
                    if (!this.dpStart.SelectedDate.HasValue)
                    {
                        MessageBox.Show("请选择开始时间", MessageBoxStyle.HTOrange);
                        return;
                    }
                    query.NDQ = this.dpStart.SelectedDate.Value.ToString("yyyy");
                    query.SSSQQ = this.dpStart.SelectedDate.Value.ToString("yyyy-MM-dd");
                }
                if (this.dpEnd.Visibility == System.Windows.Visibility.Visible && this.dpEnd.SelectedDate.HasValue)
                {
                    if (!this.dpEnd.SelectedDate.HasValue)
                    {
                        MessageBox.Show("请选择结束时间", MessageBoxStyle.HTOrange);
                        return;
                    }
                    query.NDZ = this.dpEnd.SelectedDate.Value.ToString("yyyy");
                    query.SSSQZ = this.dpEnd.SelectedDate.Value.ToString("yyyy-MM-dd");
                }

                // Both lambdas capture these locals. action1 assigns them and action2 reads data,
                // so data stays null when the request fails or throws.
                object data = null;
                UpLoadFiles upload = null;
                // The argument is cast to BackgroundWorker to report the 0, 30, 60 and 100
                // progress steps. Exceptions are logged inside the job and not passed on.
                Action<object> action1 = c =>
                    {
                        try
                        {
                            (c as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");

                            (c as BackgroundWorker).ReportProgress(30, "正在请求数据，请等待...");
                            upload = _queryPage.QueryDataFromWeb(query);
                            // Only a successful request is parsed. Otherwise data stays null and
                            // nothing is written to the grid.
                            if (upload.Result)
                            {
                                (c as BackgroundWorker).ReportProgress(60, "正在解析数据，请等待...");
                                data = _queryPage.ReadData(query, upload.ResponseStr);


                            }
                            (c as BackgroundWorker).ReportProgress(100, "完成读取数据...");

                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("QueryPage页面登记信息数据请求", ex.ToString());
                        }
                    };
                // Fills the grid only when parsing produced data, but applies ReadOnly in every
                // case.
                Action<object> action2 = d =>
                    {

                        if (data != null)
                            _queryPage.SetDataToSheet(data);
                        ReadOnly();
                    };

                // The first job does the request and parse, and the second updates the grid. The
                // dialog is modal and owned by the main window.
                WaitWindowBar wwb = new WaitWindowBar("正在读取数据,请等待...", new dojob(action1), new dojob(action2));
                wwb.Owner = MainWindow;
                wwb.ShowDialog();
            }
            catch (Exception ex)
            {
                CommonFun.Log("QueryPage页面查询信息", ex.ToString());
            }
        }

        /// <summary>
        /// Each recognised sheet name gets its own set of visible filters, and "明细申报" hides all of
        /// them. Any other name leaves the current visibility as it is.
        /// </summary>
        private void rgCell_CurrentWorksheetChanged(object sender, EventArgs e)
        {
            if (rgCell.CurrentWorksheet.Name == "缴费基数")
            {
                txtNSRSBH.Visibility = System.Windows.Visibility.Collapsed;
                txtZSXM.Visibility = System.Windows.Visibility.Collapsed;
                dpStart.Visibility = System.Windows.Visibility.Collapsed;
                dpEnd.Visibility = System.Windows.Visibility.Collapsed;
                txtDJXH.Visibility = System.Windows.Visibility.Visible;
                txtXM.Visibility = System.Windows.Visibility.Visible;
                txtZGSWSKFJ_DM.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "灵活就业人员")
            {
                txtNSRSBH.Visibility = System.Windows.Visibility.Collapsed;
                txtZSXM.Visibility = System.Windows.Visibility.Collapsed;
                txtXM.Visibility = System.Windows.Visibility.Collapsed;
                dpStart.Visibility = System.Windows.Visibility.Visible;
                dpEnd.Visibility = System.Windows.Visibility.Visible;
                txtDJXH.Visibility = System.Windows.Visibility.Visible;
                txtZGSWSKFJ_DM.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "汇总申报")
            {
                txtNSRSBH.Visibility = System.Windows.Visibility.Visible;
                txtZSXM.Visibility = System.Windows.Visibility.Visible;
                txtXM.Visibility = System.Windows.Visibility.Collapsed;
                dpStart.Visibility = System.Windows.Visibility.Visible;
                dpEnd.Visibility = System.Windows.Visibility.Visible;
                txtDJXH.Visibility = System.Windows.Visibility.Collapsed;
                txtZGSWSKFJ_DM.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "明细申报")
            {
                txtNSRSBH.Visibility = System.Windows.Visibility.Collapsed;
                txtZSXM.Visibility = System.Windows.Visibility.Collapsed;
                txtXM.Visibility = System.Windows.Visibility.Collapsed;
                dpStart.Visibility = System.Windows.Visibility.Collapsed;
                dpEnd.Visibility = System.Windows.Visibility.Collapsed;
                txtDJXH.Visibility = System.Windows.Visibility.Collapsed;
                txtZGSWSKFJ_DM.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "关联查询")
            {
                txtNSRSBH.Visibility = System.Windows.Visibility.Collapsed;
                txtZSXM.Visibility = System.Windows.Visibility.Collapsed;
                txtXM.Visibility = System.Windows.Visibility.Collapsed;
                dpStart.Visibility = System.Windows.Visibility.Collapsed;
                dpEnd.Visibility = System.Windows.Visibility.Collapsed;
                txtDJXH.Visibility = System.Windows.Visibility.Visible;
                txtZGSWSKFJ_DM.Visibility = System.Windows.Visibility.Visible;
            }
        }

        
    }

    public class HTSBQueryXNHHZSheet : HTSBQuerySheet
    {
        public override string GetFileName()
        {
            // The template path is built from the application base directory plus the cellfiles
            // folder.
            return System.AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\虚拟户社保费汇总申报信息查询.rgf";
        }

        public override UpLoadFiles QueryDataFromWeb(SBQueryModel query)
        {

            // SetReport fills this result from the XML body, and its Result flag decides whether
            // the request is sent. The object is returned either way, so callers must check
            // Result.
            UpLoadFiles result = UpLoadFactory.CreateQUERY_XNHHZSBXXModel();

            XmlTreeNode messageBody = new XmlTreeNode("ROOT");

            messageBody.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            messageBody.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", query.ZSXM_DM));
            // Only the year parts NDQ and NDZ are sent; the full dates in SSSQQ and SSSQZ are not
            // used here.
            messageBody.ChildrenNode.Add(new XmlTreeNode("NDQ", query.NDQ));
            messageBody.ChildrenNode.Add(new XmlTreeNode("NDZ", query.NDZ));


            HttpCommon.SetReport(result, messageBody);

            if (result.Result)
            {
                using (HttpHelper http = new HttpHelper("虚拟户社保费汇总申报信息查询 ", result))
                {
                    http.GetFromServer();
                }
            }

            return result;
        }

        public override object ReadData(SBQueryModel query, string httpdata)
        {

            // A null or empty response returns null. Otherwise it returns whatever GetModelFromXML
            // produces for this response type.
            if (!string.IsNullOrEmpty(httpdata))
            {

                var result = CommonFun.GetModelFromXML<QUERY_XNHHZSBXX_Respnose_V1_0>(httpdata);
                if (result != null)
                {
                }
                return result;
            }
            return null;
        }

        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();
            var json = data as QUERY_XNHHZSBXX_Respnose_V1_0;
            if (json != null)
            {
                if (json.ROW.Length > 0)
                {
                    // The template holds one data row. Each later response row calls AddRow(sheet,
                    // i - 1), so three rows give calls with 0 and 1.
                    for (int i = 0; i < json.ROW.Length; i++)
                    {
                        if (i >= 1)    //第二行开始进行行增加
                        {
                            AddRow(sheet, i - 1);
                        }
                        // Each key is a cell location passed to GetCell, and its value is a field
                        // name. Row i goes i rows below that cell, and the upper-cased field is
                        // read from the row object and then mapped through GetValueFromCode.
                        foreach (var item in this._dicJDMCDynamic.Keys)
                        {
                            string name = _dicJDMCDynamic[item].ToUpper();
                            var cellHead = sheet.GetCell(item);
                            var cell = sheet.GetCell(new CellPosition(cellHead.Row + i, cellHead.Column));
                            if (cell != null)
                            {
                                cell.Data = SaveModelUtil.GetObjectValue(json.ROW[i], name);
                                if (cell.Data != null)
                                    cell.Data = CommonFun.GetValueFromCode(name,cell.Data.ToString());

                            }
                        }
                        // Column 0 gets a 1-based sequence number, and its Tag keeps the whole
                        // response row object.
                        var zcell = sheet.GetCell(new CellPosition(_startAddRow + i, 0));
                        if (zcell != null)
                        {

                            zcell.Data = i + 1;
                            zcell.Tag = json.ROW[i];
                        }
                    }
                }
            }

        }
    }

    public class HTSBQueryXNHMXSheet : HTSBQuerySheet
    {
        public override string GetFileName()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\虚拟户社保费明细申报信息查询.rgf";
        }

        public override UpLoadFiles QueryDataFromWeb(SBQueryModel query)
        {

            // Same flow as the summary sheet, but the body also carries RYBH and XM.
            UpLoadFiles result = UpLoadFactory.CreateQUERY_XNHMXSBXXModel();

            XmlTreeNode messageBody = new XmlTreeNode("ROOT");

            messageBody.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            messageBody.ChildrenNode.Add(new XmlTreeNode("RYBH", query.RYBH));
            messageBody.ChildrenNode.Add(new XmlTreeNode("XM", query.XM));
            messageBody.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", query.ZSXM_DM));
            messageBody.ChildrenNode.Add(new XmlTreeNode("NDQ", query.NDQ));
            messageBody.ChildrenNode.Add(new XmlTreeNode("NDZ", query.NDZ));

            HttpCommon.SetReport(result, messageBody);

            if (result.Result)
            {
                using (HttpHelper http = new HttpHelper("虚拟户社保费明细申报信息查询  ", result))
                {
                    http.GetFromServer();
                }
            }

            return result;
        }

        public override object ReadData(SBQueryModel query, string httpdata)
        {

            if (!string.IsNullOrEmpty(httpdata))
            {

                var result = CommonFun.GetModelFromXML<QUERY_XNHMXSBXX_Respnose_V1_0>(httpdata);
                if (result != null)
                {
                }
                return result;
            }
            return null;
        }


        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();
            var json = data as QUERY_XNHMXSBXX_Respnose_V1_0;
            if (json != null)
            {
                if (json.ROW.Length > 0)
                {
                    for (int i = 0; i < json.ROW.Length; i++)
                    {
                        if (i >= 1)    //第二行开始进行行增加
                        {
                            // Rows are added the same way as the summary sheet, from the second
                            // response row onward.
                            AddRow(sheet, i - 1);
                        }
                        foreach (var item in this._dicJDMCDynamic.Keys)
                        {
                            string name = _dicJDMCDynamic[item].ToUpper();
                            var cellHead = sheet.GetCell(item);
                            var cell = sheet.GetCell(new CellPosition(cellHead.Row + i, cellHead.Column));
                            if (cell != null)
                            {
                                cell.Data = SaveModelUtil.GetObjectValue(json.ROW[i], name);
                                if (cell.Data != null)
                                    cell.Data = CommonFun.GetValueFromCode(name,cell.Data.ToString());

                            }
                        }
                        var zcell = sheet.GetCell(new CellPosition(_startAddRow + i, 0));
                        if (zcell != null)
                        {

                            zcell.Data = i + 1;
                            zcell.Tag = json.ROW[i];
                        }
                    }
                }
            }

        }
    }

    public class HTSBQueryXNMGLSheet : HTSBQuerySheet
    {
        public override string GetFileName()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息.rgf";
        }

        public override UpLoadFiles QueryDataFromWeb(SBQueryModel query)
        {

            // This request sends only the registration number, taken from SBDJXH, and the
            // tax-office code.
            UpLoadFiles result = UpLoadFactory.CreateQUERY_XNPLCXJM_DJXXModel();

            XmlTreeNode messageBody = new XmlTreeNode("ROOT");

            messageBody.ChildrenNode.Add(new XmlTreeNode("DJXH", query.SBDJXH));
            messageBody.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM", query.ZGSWSKFJ_DM));

            HttpCommon.SetReport(result, messageBody);

            if (result.Result)
            {
                using (HttpHelper http = new HttpHelper("通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息", result))
                {
                    http.GetFromServer();
                }
            }

            return result;
        }
        public override object ReadData(SBQueryModel query, string httpdata)
        {

            if (!string.IsNullOrEmpty(httpdata))
            {

                var result = CommonFun.GetModelFromXML<QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(httpdata);
                if (result != null)
                {
                }
                return result;
            }
            return null;
        }

        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();
            var json = data as QUERY_XNPLCXJM_DJXX_Respnose_V1_0;
            if (json != null)
            {
            }
        }
    }
}
