/*
 * A dialog that adds or edits one agreement record and sends it to the server as a service
 * request. The constructor fills the region and bank combo boxes from local db4o code tables and,
 * in edit mode, copies the passed SFXYXXLIST into the controls. Save, revoke and delete each build
 * a request through GetResuest and tag it with an operation code: SAVE or UPDATE by mode, REVOKE
 * or DELETE. Each then writes the request to an XML file, sends it behind a modal WaitWindowBar,
 * and shows the parsed reply. Changing the bank selection reloads the branch list, which depends
 * on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MelraFen.Common;
using MelraFen.Model;
using unvell.ReoGrid.DataFormat;
using MelraFen.Model.ProtocolModel;
using System.ComponentModel;
using Db4objects.Db4o;

namespace MelraFen
{
    /// <summary>
    /// ProtocolWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ProtocolWindow : Window
    {
        /// <summary>
        /// Both values come from the caller and are copied into DJXH and NSRSBH of every request,
        /// whatever the mode.
        /// </summary>
        private string _djxh;
        private string _nsrsbh;            //登记序号和纳税人识别号
        /// <summary>
        /// Picks SAVE or UPDATE in btnSave_Click and decides which audit fields GetResuest fills.
        /// </summary>
        private bool _isAdd = false;        //区分新增和更改
        /// <summary>
        /// Set only in edit mode and null when adding. GetResuest writes the chosen PKBZ back into
        /// this object.
        /// </summary>
        private SFXYXXLIST _model;

        /// <summary>
        /// This constructor fills no combo boxes and sets no mode or ids; only the four-argument
        /// constructor loads them.
        /// </summary>
        public ProtocolWindow()
        {
            InitializeComponent();
        }

        public ProtocolWindow(SFXYXXLIST model, bool isAdd, string djxh, string nsrsbh)
        {
            InitializeComponent();
            #region  初始化combox
            IObjectContainer db = DBHelper.GetDBS();
            // Both code tables keep only rows whose XYBZ and YXBZ flags are Y in either case.
            // ToList copies the results into a list, so the bound items stay usable after
            // db.Close.
            List<Class_XZQYCode> xzqy = db.Query<Class_XZQYCode>(delegate(Class_XZQYCode s)
            {
                return (s.XYBZ.ToUpper() == "Y") && (s.YXBZ.ToUpper() == "Y");
            }).ToList();
            // Each combo shows the name column and yields the code column as SelectedValue, which
            // GetResuest sends as the code.
            xzqhszDm.ItemsSource = xzqy;
            xzqhszDm.DisplayMemberPath = "XZQHMC";
            xzqhszDm.SelectedValuePath = "XZQHZM_DM";

            List<Class_YHHBCode> yhhb = db.Query<Class_YHHBCode>(delegate(Class_YHHBCode s)
            {
                return (s.XYBZ.ToUpper() == "Y") && (s.YXBZ.ToUpper() == "Y");
            }).ToList();
            yhhbDm.ItemsSource = yhhb;
            yhhbDm.DisplayMemberPath = "YHHBMC";
            yhhbDm.SelectedValuePath = "YHHB_DM";
            // Closed once both lists are copied; yhhbDm_SelectionChanged opens its own container
            // for each query.
            db.Close();
            #endregion
            _isAdd = isAdd;
            _djxh = djxh;
            _nsrsbh = nsrsbh;
            // In add mode the controls stay empty and _model stays null.
            if (!_isAdd)
            {
                _model=model;
                this.nsrsbh.Text = _nsrsbh;
                skssswjgDm.SelectedValue = _model.SKSSSWJG_DM;
                sfxyh.Text = _model.SFXYH;
                xzqhszDm.SelectedValue = _model.XZQHSZ_DM;
                yhhbDm.SelectedValue = _model.YHHB_DM;
                // yhyywdDm gets its items only in yhhbDm_SelectionChanged, so its value is set
                // after yhhbDm's.
                yhyywdDm.SelectedValue = _model.YHYYWD_DM;
                qsyhhh.Text = _model.QSYHHH;
                khyhhh.Text = _model.KHYHHH;
                jkzh.Text = _model.JKZH;
                jkzhmc.Text = _model.JKZHMC;
                // PKBZ Y maps to item 0 and N to item 1. Any other value leaves pkbz unselected,
                // and GetResuest then sends an empty string unless the user picks one.
                if (_model.PKBZ == "Y")
                {
                    pkbz.SelectedIndex = 0;
                }
                else if (_model.PKBZ == "N")
                {
                    pkbz.SelectedIndex = 1;
                }
            }
        }

        #region 页面控件响应事件

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(this.Owner, "是否清除", "提示", "", MessageBoxButton.YesNo, MessageBoxStyle.HTBlue, MessageBoxIco.ICON_WARNING) == MessageBoxResult.Yes)
            {

            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The mode fixed at construction decides the operation: SAVE when adding, UPDATE when
            // editing.
            if (this._isAdd)
            {
                this.Add();
            }
            else
            {
                this.Update();
            }
        }

        /// <summary>
        /// 获取保存的三方协议请求
        /// </summary>
        /// <returns></returns>
        public SBF_SFXY_SERVICE_Request GetResuest()
        {
            // Builds a new request on each call from the current control values.
            SBF_SFXY_SERVICE_Request request = new SBF_SFXY_SERVICE_Request();
            // Editing carries the record's UUID, dates, status and tax office from _model and
            // records the current user as modifier. Adding records the user as creator and sets no
            // UUID. Revoke and delete also call this, so in add mode they send no UUID.
            if (!this._isAdd)
            {
                request.SFXYDJUUID = this._model.SFXYDJUUID;
                request.SFXYYZTG_RQ = this._model.SFXYYZTG_RQ;
                request.SFXYYZXX = this._model.SFXYYZXX;
                request.SFXYZT_DM = this._model.SFXYZT_DM;
                request.SKSSSWJG_DM = this._model.SKSSSWJG_DM;
                request.XGR_DM = CommonParam.UserInfo.ID;
            }
            else
            {
                request.LRR_DM = CommonParam.UserInfo.ID;
            }
            request.DJXH = this._djxh;
            request.NSRSBH = this._nsrsbh;
            // Text fields are sent trimmed of surrounding spaces.
            request.JKZH = this.jkzh.Text.Trim();
            request.JKZHMC = this.jkzhmc.Text.Trim();
            request.KHYHHH = this.khyhhh.Text.Trim();
            // All four combo boxes need a selection here. A null SelectedValue is sent as an empty string.
            // pkbz yields its item Tag, "Y" or "N".
            request.PKBZ = Convert.ToString(this.pkbz.SelectedValue);
            request.QSYHHH = this.qsyhhh.Text.Trim();
            request.SFXYH = this.sfxyh.Text.Trim();
            request.XZQHSZ_DM = Convert.ToString(this.xzqhszDm.SelectedValue);
            request.YHHB_DM = Convert.ToString(this.yhhbDm.SelectedValue);
            request.YHYYWD_DM = Convert.ToString(this.yhyywdDm.SelectedValue);
            // Only in edit mode: the pkbz choice is written back to the caller's SFXYXXLIST object
            // (index 0 as Y, 1 as N). This happens before any server reply, so the caller sees it
            // whatever the request's outcome.
            if (_model != null)
            {
                if (pkbz.SelectedIndex == 0)
                {
                    _model.PKBZ = "Y";
                }
                else if (pkbz.SelectedIndex == 1)
                {
                    _model.PKBZ = "N";
                }
            }
            return request;
        }


        #endregion

        #region 三方协议保存_新增

        private void Add()
        {
            // A new upload per click. Both delegates below share it, and it carries Result and
            // ResponseStr from the first to the second.
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SFXY_SERVICEModel();
            SBF_SFXY_SERVICE_Request request = GetResuest();
            request.CZLX = "SAVE";
            // The first delegate receives a BackgroundWorker and reports progress 0, 30 and 100
            // through it; the second reads the outcome from upload.
            WaitWindowBar bar = new WaitWindowBar("正在读取数据,请等待...", delegate(object obj)
            {
                // Any exception in these steps is logged and swallowed, so the dialog stays open
                // and the user sees only what the second delegate shows.
                try
                {
                    BackgroundWorker worker = obj as BackgroundWorker;
                    worker.ReportProgress(0, "正在分析数据，请等待...");
                    // The request is serialized to DirName + Filename under the application
                    // directory before SetReport, which here gets only the upload and no XML tree.
                    CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                    HttpCommon.SetReport(upload);

                    worker.ReportProgress(30, "正在请求数据，请等待...");

                    // If SetReport leaves Result false, the server is not contacted and the second
                    // delegate shows no message at all.
                    if (upload.Result)
                    {
                        using (HttpHelper httphelper = new HttpHelper("保存三方协议", upload))
                        {
                            httphelper.GetFromServer();
                        }
                    }
                    worker.ReportProgress(100, "数据请求完成，请等待...");
                }
                catch (Exception ex) { CommonFun.Log("ProtocolWindow页面新增功能", ex.ToString()); }
            }, delegate(object obj)
            {
                try
                {
                    if (upload.Result)
                    {
                        // RECODE 00 counts as success. Any other code shows RETURNMESSAGE, and a
                        // reply that does not parse gives a generic message.
                        SBF_SFXY_SERVICE_Response resoonse = CommonFun.GetModelFromXML<SBF_SFXY_SERVICE_Response>(upload.ResponseStr);
                        if (resoonse != null)
                        {
                            if (resoonse.RECODE == "00")
                            {
                                MessageBox.Show("新增成功", MessageBoxStyle.HTBlue);
                            }
                            else
                            {
                                MessageBox.Show("新增失败 " + resoonse.RETURNMESSAGE, MessageBoxStyle.HTBlue);
                            }
                        }
                        else
                        {
                            MessageBox.Show("返回的报文无法解析", MessageBoxStyle.HTBlue);
                        }
                    }
                }
                catch (Exception ex) { CommonFun.Log("ProtocolWindow页面新增功能", ex.ToString()); }
            });
            // Owned by this window and shown modally, so the form cannot be used until the wait
            // bar closes.
            bar.Owner = this;
            bar.ShowDialog();
        }
        #endregion

        #region 三方协议更新

        /// <summary>
        /// Same sequence as Add with CZLX UPDATE; btnSave_Click calls it only when the window was
        /// opened for an existing record.
        /// </summary>
        private void Update()
        {
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SFXY_SERVICEModel();
            SBF_SFXY_SERVICE_Request request = GetResuest();
            request.CZLX = "UPDATE";
            WaitWindowBar bar = new WaitWindowBar("正在读取数据,请等待...", delegate(object obj)
            {
                try
                {
                    BackgroundWorker worker = obj as BackgroundWorker;
                    worker.ReportProgress(0, "正在分析数据，请等待...");
                    CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                    HttpCommon.SetReport(upload);

                    worker.ReportProgress(30, "正在请求数据，请等待...");

                    if (upload.Result)
                    {
                        using (HttpHelper httphelper = new HttpHelper("更新三方协议", upload))
                        {
                            httphelper.GetFromServer();
                        }
                    }
                    worker.ReportProgress(100, "数据请求完成，请等待...");
                }
                catch (Exception ex) { CommonFun.Log("ProtocolWindow页面更新功能", ex.ToString()); }
            }, delegate(object obj)
            {
                try
                {
                    if (upload.Result)
                    {
                        SBF_SFXY_SERVICE_Response resoonse = CommonFun.GetModelFromXML<SBF_SFXY_SERVICE_Response>(upload.ResponseStr);
                        if (resoonse != null)
                        {
                            if (resoonse.RECODE == "00")
                            {
                                MessageBox.Show("更新成功", MessageBoxStyle.HTBlue);
                            }
                            else
                            {
                                MessageBox.Show("更新失败 " + resoonse.RETURNMESSAGE, MessageBoxStyle.HTBlue);
                            }
                        }
                        else
                        {
                            MessageBox.Show("返回的报文无法解析", MessageBoxStyle.HTBlue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CommonFun.Log("ProtocolWindow页面作废功能", ex.ToString());
                }
            });
            bar.Owner = this;
            bar.ShowDialog();
        }
        #endregion

        #region 三方协议_撤销

        /// <summary>
        /// Revoke uses the same request, send and reply handling as Add, with CZLX REVOKE. It does
        /// not check _isAdd, so it runs in either mode.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SFXY_SERVICEModel();
            SBF_SFXY_SERVICE_Request request = GetResuest();
            request.CZLX = "REVOKE";
            WaitWindowBar bar = new WaitWindowBar("正在读取数据,请等待...", delegate(object obj)
            {
                try
                {
                    BackgroundWorker worker = obj as BackgroundWorker;
                    worker.ReportProgress(0, "正在分析数据，请等待...");
                    CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                    HttpCommon.SetReport(upload);

                    worker.ReportProgress(30, "正在请求数据，请等待...");

                    if (upload.Result)
                    {
                        // Across the four operations the request differs only in CZLX, and the
                        // send differs only in the first HttpHelper argument.
                        using (HttpHelper httphelper = new HttpHelper("撤消三方协议", upload))
                        {
                            httphelper.GetFromServer();
                        }
                    }
                    worker.ReportProgress(100, "数据请求完成，请等待...");
                }
                catch (Exception ex) { CommonFun.Log("ProtocolWindow页面撤消功能", ex.ToString()); }
            }, delegate(object obj)
            {
                try
                {
                    if (upload.Result)
                    {
                        SBF_SFXY_SERVICE_Response resoonse = CommonFun.GetModelFromXML<SBF_SFXY_SERVICE_Response>(upload.ResponseStr);
                        if (resoonse != null)
                        {
                            if (resoonse.RECODE == "00")
                            {
                                MessageBox.Show("撤销成功", MessageBoxStyle.HTBlue);
                            }
                            else
                            {
                                MessageBox.Show("撤销失败 " + resoonse.RETURNMESSAGE, MessageBoxStyle.HTBlue);
                            }
                        }
                        else
                        {
                            MessageBox.Show("返回的报文无法解析", MessageBoxStyle.HTBlue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CommonFun.Log("ProtocolWindow页面撤销功能", ex.ToString());
                }
            });
            bar.Owner = this;
            bar.ShowDialog();
        }
        #endregion

        #region 三方协议_作废

        /// <summary>
        /// Delete follows the same pattern with CZLX DELETE and, like revoke, runs in either mode.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SFXY_SERVICEModel();
            SBF_SFXY_SERVICE_Request request = GetResuest();
            request.CZLX = "DELETE";
            WaitWindowBar bar = new WaitWindowBar("正在读取数据,请等待...", delegate(object obj)
            {
                try
                {
                    BackgroundWorker worker = obj as BackgroundWorker;
                    worker.ReportProgress(0, "正在分析数据，请等待...");
                    CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                    HttpCommon.SetReport(upload);

                    worker.ReportProgress(30, "正在请求数据，请等待...");

                    if (upload.Result)
                    {
                        using (HttpHelper httphelper = new HttpHelper("作废三方协议", upload))
                        {
                            httphelper.GetFromServer();
                        }
                    }
                    worker.ReportProgress(100, "数据请求完成，请等待...");
                }
                catch (Exception ex) { CommonFun.Log("ProtocolWindow页面作废功能", ex.ToString()); }
            }, delegate(object obj)
            {
                try
                {
                    if (upload.Result)
                    {
                        SBF_SFXY_SERVICE_Response resoonse = CommonFun.GetModelFromXML<SBF_SFXY_SERVICE_Response>(upload.ResponseStr);
                        if (resoonse != null)
                        {
                            // As in the other operations, only RECODE 00 is reported as success.
                            if (resoonse.RECODE == "00")
                            {
                                MessageBox.Show("作废成功", MessageBoxStyle.HTBlue);
                            }
                            else
                            {
                                MessageBox.Show("作废失败 " + resoonse.RETURNMESSAGE, MessageBoxStyle.HTBlue);
                            }
                        }
                        else
                        {
                            MessageBox.Show("返回的报文无法解析", MessageBoxStyle.HTBlue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CommonFun.Log("ProtocolWindow页面撤销功能", ex.ToString());
                }
            });
            bar.Owner = this;
            bar.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Rebuilds yhyywdDm's items for the bank code now selected in yhhbDm.
        /// </summary>
        private void yhhbDm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared bank selection returns early and leaves the old branch list in place.
            if (this.yhhbDm.SelectedValue == null)
            { return; }
            string yhcode = this.yhhbDm.SelectedValue.ToString();
            IObjectContainer db = DBHelper.GetDBS();
            // Branches must match the bank code exactly and have both flags Y. The code is read
            // into a local first, so the predicate compares a plain string.
            List<Class_YHYYWDCode> yhyyly = db.Query<Class_YHYYWDCode>(delegate(Class_YHYYWDCode s)
            {
                return (s.YHHB_DM == yhcode) && (s.XYBZ.ToUpper() == "Y") && (s.YXBZ.ToUpper() == "Y");
            }).ToList();
            yhyywdDm.ItemsSource = yhyyly;
            yhyywdDm.DisplayMemberPath = "YHYYWDMC";
            yhyywdDm.SelectedValuePath = "YHYYWD_DM";
            // Closed after ToList has copied the rows, so the bound list does not depend on the
            // open container.
            db.Close();
        }
    }
}
