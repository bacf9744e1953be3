/*
 * Looks up a person's registration by the ID number typed in txtSFZHM, then queries that
 * registration's three-party agreements and shows them in a grid. The search runs in two delegates
 * handed to MyProgress. The first receives a BackgroundWorker and reports progress through it. The
 * second reads the shared upload variable to show either the agreement list or an error. A
 * successful search stores _djxh and _zgswjg_dm, which the add dialog later reuses. The row
 * checkboxes act as a single selection that gates the update button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using MelraFen.Model;
using MelraFen.Common;

namespace MelraFen
{
    /// <summary>
    /// ProtocolPage.xaml 的交互逻辑
    /// </summary>
    public partial class ProtocolPage : HTBasePage
    {
        /// <summary>
        /// Empty until a search succeeds, then taken from the registration's DJ_SBF.DJXH;
        /// btnAdd_Click passes the current value on, even if no search has run.
        /// </summary>
        private string _djxh = string.Empty;
        /// <summary>
        /// Taken from the first CBXX entry of the registration and sent with _djxh as ZGSWJG_DM in
        /// the agreement query.
        /// </summary>
        private string _zgswjg_dm = string.Empty;
        public ProtocolPage()
        {
            InitializeComponent();
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            MyProgress mp;
            QueryModel query = new QueryModel();
            query.Nsrsbh = this.txtSFZHM.Text.Trim();
            HTPersonalMultSheet geoPage = new HTPersonalMultSheet();
            UpLoadFiles upload = null;

            // upload is shared by both delegates: every path through the first one leaves it set,
            // and the second reads it to decide what to show.
            mp = new MyProgress("正在请求数据,请等待...", obj =>
            {
                try
                {
                    (obj as System.ComponentModel.BackgroundWorker).ReportProgress(0, "正在查询登记信息，请等待...");

                    // The local lookup comes first, and the web is asked only when it returns
                    // null; a successful web reply that parses to null becomes a failure with a
                    // missing-registration message.
                    object return_obj = geoPage.GetDataFromDB(query);
                    if (return_obj == null)
                    {
                        upload = geoPage.GetDataFromWeb(query);
                        if (upload.Result)
                        {
                            return_obj = geoPage.ReadData(query, upload.ResponseStr);

                            if (return_obj == null)
                            {
                                upload.Result = false;
                                upload.Error = "缺少该用户的登记信息";
                            }
                        }
                    }
                    else
                    {
                        // A local hit needs no request, so a bare successful result is created to
                        // let the agreement query below run.
                        upload = new UpLoadFiles();
                        upload.Result = true;
                    }

                    if (upload.Result)
                    {
                        //登记信息中的登记序号和主管税务机关
                        MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0 djxx = return_obj as MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0;
                        // CBXX[0] means only the first entry's authority code is used; an empty
                        // list throws, and the catch turns that into a failed result.
                        this._djxh = djxx.DJ_SBF.DJXH;
                        this._zgswjg_dm = djxx.CXJM_RDXX.CBXX[0].ZGSWJG_DM;
                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(50, "正在分析数据，请等待...");
                        // From here upload is the agreement query, so its ResponseStr is what the
                        // completion delegate parses.
                        upload = UpLoadFactory.CreateSBF_SFXY_QUERYModel();
                        XmlTreeNode xmlNode = new XmlTreeNode(@"ROOT");
                        xmlNode.ChildrenNode.Add(new XmlTreeNode(@"DJXH", this._djxh));
                        xmlNode.ChildrenNode.Add(new XmlTreeNode(@"ZGSWJG_DM", this._zgswjg_dm));

                        // The request body is a ROOT element with DJXH and ZGSWJG_DM children.
                        HttpCommon.SetReport(upload, xmlNode);

                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(30, "正在请求数据，请等待...");
                        // The helper is disposed right after the call, and the completion delegate
                        // then reads upload.Result and ResponseStr.
                        using (HttpHelper requeset = new HttpHelper("查询三方协议", upload))
                        {
                            requeset.GetFromServer();
                        }
                    }

                    (obj as System.ComponentModel.BackgroundWorker).ReportProgress(100, "数据请求完成，请等待...");
                }
                catch (Exception ex)
                {
                    // A thrown exception replaces upload with a failed result carrying the error,
                    // so the completion callback can report it.
                    CommonFun.Log("UserManagerPage页面新增用户请求", ex.ToString());
                    upload = new UpLoadFiles();
                    upload.Result = false;
                    upload.Error = ex.Message;
                }
            }, obj =>
            {
                if (upload.Result)
                {
                    // Rows come from the SFXYXXLIST elements of the response, so each row's Tag is
                    // the agreement btnUpdate_Click edits.
                    this.dgProtocolList.ItemsSource = CommonFun.GetModelFromXML<MelraFen.Model.ProtocolModel.SBF_SFXY_QUERY_Response>(upload.ResponseStr).AgreementList;
                }
                else
                {
                    // Shows whichever error was set last: registration lookup, web request or
                    // exception.
                    MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                }
            }, false);

            mp.Start();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {

            // Null item with true opens the dialog in add mode, with the registration found by the
            // search and the ID box.
            ProtocolWindow protocolWindow = new ProtocolWindow((MelraFen.Model.ProtocolModel.SFXYXXLIST)null, true, this._djxh, this.txtSFZHM.Text.Trim());
            // Owned by the main window, so the modal dialog stays in front of it.
            protocolWindow.Owner = this.MainWindow;
            protocolWindow.ShowDialog();
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Looks for the first checked row box and skips rows that have no generated container.
            for (int i = 0; i < this.dgProtocolList.Items.Count; i++)
            {
                DataGridRow row = (DataGridRow)this.dgProtocolList.ItemContainerGenerator.ContainerFromIndex(i);
                if (row == null)
                    continue;

                FrameworkElement cell = this.dgProtocolList.Columns[0].GetCellContent(row);
                CheckBox rb = ControlFactory.GetVisualChild<CheckBox>(cell);
                if (rb.IsChecked == true)
                {
                    MelraFen.Model.ProtocolModel.SFXYXXLIST item = rb.Tag as MelraFen.Model.ProtocolModel.SFXYXXLIST;
                    // The edit dialog gets the agreement's own DJXH, not the _djxh from the
                    // search.
                    new ProtocolWindow(item, false,item.DJXH, this.txtSFZHM.Text.Trim()) { Owner = this.MainWindow }.ShowDialog();

                    // Only one dialog is opened, for the first checked row.
                    break;
                    

                }
            }


        }

        /// <summary>
        /// Keeps at most one generated row checked, and enables btnUpdate only while the clicked
        /// box is checked. Unchecking the clicked box leaves flag at 0, which disables the button.
        /// </summary>
        private void cbxItem_Click(object sender, RoutedEventArgs e)
        {
            var cbxItem = sender as CheckBox;

            var flag = 0;
            for (int i = 0; i < this.dgProtocolList.Items.Count; i++)
            {
                DataGridRow row = (DataGridRow)this.dgProtocolList.ItemContainerGenerator.ContainerFromIndex(i);
                if (row == null)
                    continue;

                FrameworkElement cell = this.dgProtocolList.Columns[0].GetCellContent(row);
                CheckBox rb = ControlFactory.GetVisualChild<CheckBox>(cell);
                if (rb == cbxItem)
                {
                    if(rb.IsChecked == true)
                    {
                        flag += 1;
                        this.btnUpdate.IsEnabled = true;
                    }
                }
                else
                {
                    // Clearing every other box is what lets btnUpdate_Click stop at the first
                    // checked row.
                    rb.IsChecked = false;
                }


            }

            if (flag == 0)
            {
                this.btnUpdate.IsEnabled = false;
            }
        }


    }
}
