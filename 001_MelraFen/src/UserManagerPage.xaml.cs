/*
 * Runs a WPF page for managing user accounts. It loads the account list from the server into a
 * DataTable, then filters and pages that table locally for a DataGrid, and lets the operator
 * create, edit, enable or disable one account at a time. Add, Update and SetStatus each build a
 * ROOT XmlTreeNode, attach it to an UpLoadFiles request and send it on a MyProgress background
 * worker. They hand the outcome to Refresh, which on success reloads the list through
 * LoadUserList. Permissions appear as a tree of CheckBoxes built from QXCode nodes; clicks
 * propagate up and down the tree, and the checked leaf values are joined with '|' for the request.
 * What the operator may choose depends on whether the logged-in role is SA, and every paging
 * handler recomputes its result from the cached list through GetSearch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MelraFen.Common;
using MelraFen.Model;
using System.Xml;

namespace MelraFen
{
    /// <summary>
    /// UserManagerPage.xaml 的交互逻辑
    /// </summary>
    public partial class UserManagerPage : HTBasePage
    {
        /// <summary>
        /// Item type for the role combo filled in btnAdd_Click. UserRoleID is the selected value
        /// that Add and cmbUserRole_SelectedIndexChanged branch on ("Y" for the bank role, "N" for
        /// the other), and UserRoleName is the text shown.
        /// </summary>
        private class UserRole
        {
            public string UserRoleID { get; set; }
            public string UserRoleName { get; set; }
        }
        /// <summary>
        /// Unfiltered list as last parsed from the server by LoadUserList. GetSearch builds
        /// filtered copies from it and does not change its rows, so it stays the source for every
        /// search and page change until the next reload.
        /// </summary>
        private DataTable _dtUserList = null;
        /// <summary>
        /// Current 1-based page shown in dgUserList. A value of 0 marks that the current result has
        /// no pages, and every navigation handler then does nothing.
        /// </summary>
        private int pageindex = 1;
        /// <summary>
        /// Rows per page. The page count is the ceiling of rows divided by pagesize, so 23 rows
        /// give 3 pages and 20 rows give 2.
        /// </summary>
        private int pagesize = 10;
        public UserManagerPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the filter combos according to the logged-in role, builds the permission tree if
        /// it is still empty, then starts the asynchronous load of the user list. The paging
        /// controls stay hidden until btnSearch_Click finds at least one page.
        /// </summary>
        public override void Initial()
        {
            txtPage3.Visibility = Visibility.Hidden;
            btnRefresh.Visibility = Visibility.Hidden;
            // SA users may filter by any tax bureau, so the bureau combo lists every distinct
            // bureau. The agency combo is then filled per bureau by cbxJG_SelectionChanged.
            if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "SA")
            {
                spSWJG.Visibility = Visibility.Visible;
                var db = DBHelper.GetDBS();
                // JGCode rows are read in full and the connection is closed before the list is
                // built in memory.
                var swjgs = db.Query<JGCode>().ToList();
                db.Close();
                // An entry with code "0" heads the list, and GetSearch treats "0" as no bureau
                // filter.
                List<JGCode> model = new List<JGCode>();
                JGCode j1 = new JGCode()
                {
                    SWJGDM = "0",SWJGMC = "--全部--"
                };
                model.Add(j1);
                foreach (var item in swjgs)
                {
                    // JGCode holds one row per agency, so a bureau repeats once per agency; only
                    // the first row of each SWJGDM is kept. For example, three agencies under one
                    // bureau yield a single entry.
                    if(model.Count(c=> c.SWJGDM == item.SWJGDM) == 0)
                    {
                        JGCode j2 = new JGCode();
                        j2.SWJGDM = item.SWJGDM;
                        j2.SWJGMC = item.SWJGMC;
                        model.Add(j2);
                    }
                }
                // The handler is attached before ItemsSource is set, so later choices in the
                // bureau filter refill the agency filter.
                this.txtSWJG.cbxJG.SelectionChanged += new SelectionChangedEventHandler(cbxJG_SelectionChanged);
                this.txtSWJG.cbxJG.ItemsSource = model;
                this.txtSWJG.cbxJG.DisplayMemberPath = "SWJGMC";
                this.txtSWJG.cbxJG.SelectedValuePath = "SWJGDM";
            }
            else
            {
                // Non-SA users are confined to their own bureau. Collapsing the bureau filter also
                // makes GetSearch skip the bureau condition, and the agency filter lists only
                // agencies whose SWJGDM equals the user's ZGSWJG_DM.
                spSWJG.Visibility = Visibility.Collapsed;
                var db = DBHelper.GetDBS();
                var model = db.Query<JGCode>(s => s.SWJGDM == CommonParam.UserInfo.ZGSWJG_DM).ToList();
                db.Close();
                // Follows the same "0" means all rule as the bureau list, but on Code and Name,
                // because the agency combo binds those members.
                JGCode j2 = new JGCode()
                {
                    Code = "0",
                    Name = "--全部--"
                };
                model.Insert(0, j2);
                this.txtSBJBJG.cbxJG.ItemsSource = model;
                this.txtSBJBJG.cbxJG.DisplayMemberPath = "Name";
                this.txtSBJBJG.cbxJG.SelectedValuePath = "Code";
            }
            // Each permission box is registered by name in spQXList, so the tree is built only
            // while the panel is empty. A second build would try to register the same names again.
            if (spQXList.Children.Count == 0)
            {
                var qx = MelraFen.Common.CommonParam.GetQXModel();
                AddQXList(qx);
            }
            // The load runs in the background; the grid is filled when the request finishes, not
            // when this call returns.
            LoadUserList();
        }
        /// <summary>
        /// 查询条件税务机关变更，刷新经办机构
        /// </summary>
        private void cbxJG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection leaves the agency filter as it is. Any other choice replaces its
            // items with that bureau's agencies plus the "0" all entry, so the previous agency
            // selection is lost.
            if (txtSWJG.cbxJG.SelectedValue != null)
            {
                var db = DBHelper.GetDBS();
                var model = db.Query<JGCode>(s => s.SWJGDM == txtSWJG.cbxJG.SelectedValue.ToString()).ToList();
                db.Close();
                JGCode j2 = new JGCode()
                {
                    Code = "0",
                    Name = "--全部--"
                };
                model.Insert(0, j2);
                this.txtSBJBJG.cbxJG.ItemsSource = model;
                this.txtSBJBJG.cbxJG.DisplayMemberPath = "Name";
                this.txtSBJBJG.cbxJG.SelectedValuePath = "Code";
            }
        }
        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 新增用户
        /// </summary>
        private void Add()
        {
            // Builds the ZHGL_01 create request. ZH_ID here is the logged-in operator's ID, while
            // the new account is described by USERNAME, XM, SFZJHM and ZH_JG. Each failed check
            // shows a message and returns, so nothing is sent until every check passes, and
            // messages appear in the order of the checks.
            try
            {
                XmlTreeNode node = new XmlTreeNode("ROOT");
                node.ChildrenNode.Add(new XmlTreeNode("ZH_ID", CommonParam.UserInfo.ID));
                // The role must be chosen first, because the required fields and the source of
                // ZH_JG differ between the "Y" and "N" roles.
                if(cmbUserRole.cbxJG.SelectedValue == "" || cmbUserRole.cbxJG.SelectedValue == null)
                {
                    MessageBox.Show("请选择用户角色", MessageBoxStyle.HTOrange);
                    return;
                }
                // Bank-role users need a user name and a full name in fixed formats, and get an
                // agency chosen by code rather than by the operator.
                if(cmbUserRole.cbxJG.SelectedValue.ToString() == "Y")
                {
                    if(string.IsNullOrEmpty(txtUserName.Text.Trim()))
                    {
                        MessageBox.Show("请输入用户名", MessageBoxStyle.HTOrange);
                        return;
                    }
                    // The user name must contain the bank marker text. The full name checked below
                    // must contain both the bank marker and the agency-agent marker, so a name
                    // with only one of them is rejected.
                    if(!txtUserName.Text.Trim().Contains("银行"))
                    {
                        MessageBox.Show("用户名请按照[××银行]格式填写", MessageBoxStyle.HTOrange);
                        return;
                    }
                    if(string.IsNullOrEmpty(txtXM.Text.Trim()))
                    {
                        MessageBox.Show("请输入姓名", MessageBoxStyle.HTOrange);
                        return;
                    }
                    if (!txtXM.Text.Trim().Contains("银行")||!txtXM.Text.Trim().Contains("网点代办"))
                    {
                        MessageBox.Show("姓名请按照[××银行××网点代办]格式填写", MessageBoxStyle.HTOrange);
                        return;
                    }
                    // BANK_USER and USERNAME are added only after the name checks pass, but ZH_ID
                    // was already added, so ZH_ID is always the first child.
                    node.ChildrenNode.Add(new XmlTreeNode("BANK_USER", "Y"));
                    node.ChildrenNode.Add(new XmlTreeNode("USERNAME", txtUserName.Text.Trim()));
                    // ZH_JG comes from a scan of every JGCode row for the first one whose Name
                    // contains the first-sub-office fragment. For SA users that row must sit under
                    // a fixed bureau name; for other users it must sit under the operator's own
                    // bureau name. If no row matches, ZH_JG is sent as an empty string.
                    var db = DBHelper.GetDBS();
                    var model = db.Query<JGCode>().ToList();
                    db.Close();
                    var ZH_JG = "";
                    foreach(var item in model)
                    {
                        if(CommonParam.UserInfo.USER_ROLE.ToUpper() == "SA")
                        {
                            if(item.SWJGMC == "国家税务总局天津市滨海新区税务局" && item.Name.Contains("税务局第一税务所"))
                            {
                                ZH_JG = item.Code;break;
                            }
                        }
                        else
                        {
                            if (item.SWJGMC == CommonParam.UserInfo.ZGSWJG_MC && item.Name.Contains("税务局第一税务所"))
                            {
                                ZH_JG = item.Code; break;
                            }
                        }
                    }
                    node.ChildrenNode.Add(new XmlTreeNode("ZH_JG",ZH_JG));
                    node.ChildrenNode.Add(new XmlTreeNode("XM", txtXM.Text.Trim()));
                }
                else if(cmbUserRole.cbxJG.SelectedValue.ToString() == "N")
                {
                    if(string.IsNullOrEmpty(txtUserName.Text.Trim()))
                    {
                        MessageBox.Show("请输入用户名", MessageBoxStyle.HTOrange);
                        return;
                    }
                    // SA users must also have picked a bureau before an agency.
                    if (CommonParam.UserInfo.USER_ROLE == "SA")
                    {
                        if(cmbSWJG.cbxJG.SelectedValue == null || cmbJBJG.cbxJG.SelectedValue == "")
                        {
                            MessageBox.Show("请选择税务机关", MessageBoxStyle.HTOrange);
                            return;
                        }
                    }
                    // For non-bank users, ZH_JG is the Code of the agency selected in cmbJBJG.
                    if(cmbJBJG.cbxJG.SelectedValue == null || cmbJBJG.cbxJG.SelectedValue == "")
                    {
                        MessageBox.Show("请选择经办机构", MessageBoxStyle.HTOrange);
                        return;
                    }
                    if(cmbJBJG.cbxJG.SelectedValue != null || cmbJBJG.cbxJG.SelectedValue != "")
                    {
                        node.ChildrenNode.Add(new XmlTreeNode("ZH_JG", cmbJBJG.cbxJG.SelectedValue.ToString()));
                    }
                    if(string.IsNullOrEmpty(txtXM.Text.Trim()))
                    {
                        MessageBox.Show("请输入姓名", MessageBoxStyle.HTOrange);
                        return;
                    }
                    node.ChildrenNode.Add(new XmlTreeNode("BANK_USER", "N"));
                    node.ChildrenNode.Add(new XmlTreeNode("USERNAME", txtUserName.Text.Trim()));
                    node.ChildrenNode.Add(new XmlTreeNode("XM", txtXM.Text.Trim()));
                }
                // The ID number checks apply to both roles: first presence, then CheckIDCard,
                // which accepts only 15 or 18 characters.
                if (string.IsNullOrEmpty(txtSFZ.Text.Trim()))
                {
                    MessageBox.Show("请输入身份证件号码", MessageBoxStyle.HTOrange);
                    return;
                }
                if (!CheckIDCard(txtSFZ.Text.Trim()))
                {
                    MessageBox.Show("请正确输入身份证件号码", MessageBoxStyle.HTOrange);
                    return;
                }
                node.ChildrenNode.Add(new XmlTreeNode("SFZJHM", txtSFZ.Text.Trim()));
                // Checked leaf permissions arrive as "A|B|", and the trailing bar is dropped to
                // give "A|B". An empty builder means no leaf is checked, and the request is
                // refused.
                StringBuilder sbc = new StringBuilder();
                this.GetValueFromCheck(spQXList, sbc);
                if (sbc.Length > 0)
                {
                    sbc.Remove(sbc.Length - 1, 1);
                }
                else
                {
                    MessageBox.Show("请为用户选择权限", MessageBoxStyle.HTOrange);
                    return;
                }
                // Both roles offered here are barred from the YHGL permission. The split makes the
                // match whole-element, so a value that merely contains YHGL is not blocked.
                if (cmbUserRole.cbxJG.SelectedValue.ToString() == "N" || cmbUserRole.cbxJG.SelectedValue.ToString() == "Y")
                {
                    if(sbc.ToString().Split('|').Contains("YHGL"))
                    {
                        MessageBox.Show("不能给该用户选择 用户管理 权限",MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                // The permission list is sent under ZH_QX for a new account, while Update sends it
                // under QXBZ.
                node.ChildrenNode.Add(new XmlTreeNode("ZH_QX", sbc.ToString()));
                // SetReport attaches the XML to the request before the work delegate sends it. The
                // second delegate runs after the work delegate and passes the outcome to Refresh.
                UpLoadFiles upload = UpLoadFactory.CreateZHGL_01Model();
                HttpCommon.SetReport(upload, node);
                MyProgress progress = new MyProgress("正在请求数据,请等待...", obj =>
                {
                    // Exceptions from the HTTP exchange are logged here, so the work delegate ends
                    // normally and Refresh still decides from whatever upload holds.
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在请求数据，请等待...");
                        using (HttpHelper client = new HttpHelper("新增用户接口", upload))
                        {
                            client.GetFromServer();
                        }
                        (obj as BackgroundWorker).ReportProgress(100, "数据请求完成，请等待...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("UserManagerPage页面新增用户请求", ex.ToString());
                    }
                }, obj =>
                {
                    Refresh(upload, "新增用户");
                }, true);
                progress.Start();
            }
            catch (Exception ex)
            {
                // Catches failures while building the request, such as a database or control
                // error; they are logged and no request is sent.
                CommonFun.Log("UserManagerPage页面新增用户", ex.ToString());
            }
        }
        /// <summary>
        /// 身份证号码验证
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public bool CheckIDCard(string Id)
        {
            //15位和18位身份证号码的基本校验
            if (Id.Length == 18)
            {
                // An 18-character number gets the full check, including its last check character;
                // a 15-character number is checked only for digits, area and date.
                bool check = CheckIDCard18(Id);
                return check;
            }
            else if (Id.Length == 15)
            {
                bool check = CheckIDCard15(Id);
                return check;
            }
            else
            {
                // Any other length, including an empty string, is rejected.
                return false;
            }

        }
        /// <summary>
        /// 18位身份证号码的基本校验
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        private bool CheckIDCard18(string Id)
        {
            // n serves only as a parse target. The first 17 characters must parse to a value of at
            // least 10^16, which needs 17 digits with a non-zero first digit. The whole string
            // must also parse once x or X becomes 0, which limits the last character to a digit, x
            // or X.
            long n = 0;
            //数字验证
            if (long.TryParse(Id.Remove(17), out n) == false || n < Math.Pow(10, 16) || long.TryParse(Id.Replace('x', '0').Replace('X', '0'), out n) == false)
            {
                return false;
            }

            //地址码（前两位）超出范围
            string setareaCode = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
            // The area list separates two-digit codes with 'x', and the first two characters are
            // known to be digits here. IndexOf therefore matches only when they equal a listed
            // code, so "11" passes and "10" fails.
            if (setareaCode.IndexOf(Id.Remove(2)) == -1)
            {
                return false;
            }

            //日期不再有效范围
            string s = Id.Substring(6, 8).Insert(6, " - ").Insert(4, " - ");
            DateTime dtime;
            if (!DateTime.TryParse(s, out dtime))
            {
                return false;
            }
            //安全码的字符
            string checkID = "1,0,x,9,8,7,6,5,4,3,2";
            string[] wlids = checkID.Split(',');
            //记安全码的系数
            string Wi = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2";
            string[] wis = Wi.Split(',');
            char[] Wids = Id.Remove(17).ToCharArray();
            int sumWi = 0;
            // Each of the first 17 digits is multiplied by its weight and the products are summed.
            // A first digit of 1 adds 7, a second digit of 2 adds 18, and the largest possible sum
            // is small enough for an int.
            for (int i = 0; i < 17; i++)
            {
                sumWi = sumWi + int.Parse(wis[i]) * int.Parse(Wids[i].ToString());
            }
            int remainder = -1;
            // Only the remainder is kept; the quotient that Math.DivRem returns is ignored.
            Math.DivRem(sumWi, 11, out remainder);
            // The 18th character is lowercased before the comparison, so both X and x pass when
            // the remainder is 2.
            if (wlids[remainder] != Id.Substring(17, 1).ToLower())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the integer quotient of a divided by b and stores the remainder in result. For
        /// example, 20 and 11 give 1 with result 9, and -20 and 11 give -1 with result -9. A b of 0
        /// throws DivideByZeroException.
        /// </summary>
        public static int DivRem(int a, int b, out int result)
        {
            result = a % b;
            return a / b;
        }
        /// <summary>
        /// 15位身份证号码基本校验
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        private bool CheckIDCard15(string Id)
        {
            // The 15-character form must be all digits with a non-zero first digit, that is a
            // value of at least 10^14. It has no check character to verify.
            long n = 0;

            if (long.TryParse(Id, out n) == false || n < Math.Pow(10, 14))
                return false;

            //地址码（前两位）超出范围
            string setareaCode = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
            // Uses the same two-digit area lookup as CheckIDCard18.
            if (setareaCode.IndexOf(Id.Remove(2)) == -1)
            {
                return false;
            }

            //日期不再有效范围
            string s = Id.Substring(6, 6).Insert(4, " - ").Insert(2, " - ");
            DateTime dtime;
            if (!DateTime.TryParse(s, out dtime))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 15或18位身份证号
        /// </summary>
        /// <param name="idcard"></param>
        /// <returns></returns>
        public static bool CheckIdCard(string idcard)
        {
            // This static check accepts only the 18-character form. The pattern requires 17 digits
            // followed by a digit, X or x, so 15-character numbers fail at once.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^\d{17}(\d|X|x)$");
            System.Text.RegularExpressions.Match m = reg.Match(idcard);
            string remark = "";
            if (!m.Success)
                return false;//检查长度和格式 
            // Holds the same area codes as the 'x'-separated list in CheckIDCard18, but each is
            // compared by exact equality.
            string[] aCity = new string[] { "11", "12", "13", "14", "15", "21", "22", "23", "31", "32", "33", "34", "35", "36", "37", "41", "42", "43", "44", "45", "46", "50", "51", "52", "53", "54", "61", "62", "63", "64", "65", "71", "81", "82", "91" };
            bool cityDz = false;
            foreach (string v in aCity)
            {
                if (idcard.Substring(0, 2) == v)
                {
                    cityDz = true;
                    break;
                }

            }
            if (!cityDz)
                return false;//地区检验 
            // The birth date is rebuilt as yyyy/MM/dd. Convert.ToDateTime throws on an impossible
            // date such as 1990/02/30, and the catch turns that into false.
            string birth = idcard.Substring(6, 4) + "/" + idcard.Substring(10, 2) + "/" + idcard.Substring(12, 2);
            try
            {
                Convert.ToDateTime(birth); //生日检验

            }
            catch
            {
                return false;

            }
            // Forms the weighted sum of the first 17 digits with the same weights CheckIDCard18
            // reads from its list.
            int iSum = int.Parse(idcard.Substring(0, 1)) * 7 + int.Parse(idcard.Substring(1, 1)) * 9 + int.Parse(idcard.Substring(2, 1)) * 10 + int.Parse(idcard.Substring(3, 1)) * 5 + int.Parse(idcard.Substring(4, 1)) * 8 + int.Parse(idcard.Substring(5, 1)) * 4 + int.Parse(idcard.Substring(6, 1)) * 2 + int.Parse(idcard.Substring(7, 1)) + int.Parse(idcard.Substring(8, 1)) * 6 + int.Parse(idcard.Substring(9, 1)) * 3 + int.Parse(idcard.Substring(10, 1)) * 7 + int.Parse(idcard.Substring(11, 1)) * 9 + int.Parse(idcard.Substring(12, 1)) * 10 + int.Parse(idcard.Substring(13, 1)) * 5 + int.Parse(idcard.Substring(14, 1)) * 8 + int.Parse(idcard.Substring(15, 1)) * 4 + int.Parse(idcard.Substring(16, 1)) * 2;
          
            //余数 
            iSum %= 11; //最后一位验证码 
            // Maps the remainder to the expected last character. Case 2 stores "11" as a marker
            // that is turned into "x" just below, so a sum of 145 (145 % 11 = 2) needs x or X at
            // the end.
            switch (iSum)
            {
                case 0:
                    remark = "1"; //验证码 
                    break;
                case 1:
                    remark = "0"; //验证码 
                    break;
                case 2:
                    remark = "11"; //验证码 
                    break;
                case 3:
                    remark = "9"; //验证码 
                    break;
                case 4:
                    remark = "8"; //验证码 
                    break;
                case 5:
                    remark = "7"; //验证码 
                    break;
                case 6:
                    remark = "6"; //验证码 
                    break;
                case 7:
                    remark = "5"; //验证码 
                    break;
                case 8:
                    remark = "4"; //验证码 
                    break;
                case 9:
                    remark = "3"; //验证码 
                    break;
                case 10:
                    remark = "2"; //验证码 
                    break;

            }
            if (remark == "11")
                remark = "x";
            // The expected character is compared with the lowercased 18th character, so X and x
            // are treated alike.
            if (remark == idcard.ToLower().Substring(17, 1))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 修改
        /// </summary>
        public void Update(string oldpwd, string newpwd)
        {
            // Builds the ZHGL_02 edit request for the account whose ID is in tbID. YHXX is "Y"
            // here, while SetStatus sends the same request type with "N" and a QYBZ flag instead.
            // The user name is required on screen but is not added to the request, and the ID
            // number is checked only for presence, not with CheckIDCard.
            try
            {
                XmlTreeNode node = new XmlTreeNode("ROOT");

                if (string.IsNullOrEmpty(txtUserName.Text.Trim()))
                {
                    MessageBox.Show("请输入用户名", MessageBoxStyle.HTOrange);
                    return;
                }
                if (string.IsNullOrEmpty(txtXM.Text.Trim()))
                {
                    MessageBox.Show("请输入姓名", MessageBoxStyle.HTOrange);
                    return;
                }
                if (string.IsNullOrEmpty(txtSFZ.Text.Trim()))
                {
                    MessageBox.Show("请输入身份证件号码", MessageBoxStyle.HTOrange);
                    return;
                }
              
                // ZH_ID is the edited account's ID taken from tbID, unlike Add, which sends the
                // operator's own ID.
                node.ChildrenNode.Add(new XmlTreeNode("ZH_ID", tbID.Text));
                node.ChildrenNode.Add(new XmlTreeNode("YHXX", "Y"));
                node.ChildrenNode.Add(new XmlTreeNode("XM", txtXM.Text.Trim()));
                node.ChildrenNode.Add(new XmlTreeNode("SFZJHM", txtSFZ.Text.Trim()));
                StringBuilder sbc = new StringBuilder();
                this.GetValueFromCheck(spQXList, sbc);
                if (sbc.Length > 0)
                {
                    sbc.Remove(sbc.Length - 1, 1);
                }
                else
                {
                    MessageBox.Show("请为用户选择权限", MessageBoxStyle.HTOrange);
                    return;
                }
                string qxstr = sbc.ToString();
                // txtRole holds the edited account's USERROLE, set in Hyperlink_Click. Accounts
                // whose role is "U" may not be given YHGL.
                if(txtRole.Text == "U")
                {
                    if(qxstr.Split('|').Contains("YHGL"))
                    {
                        MessageBox.Show("不能给该用户选择 用户管理 权限",MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                // Permissions are sent under QXBZ here, while Add sends them as ZH_QX.
                node.ChildrenNode.Add(new XmlTreeNode("QXBZ", qxstr));
                UpLoadFiles upload = UpLoadFactory.CreateZHGL_02Model();
                HttpCommon.SetReport(upload, node);
                MyProgress progress = new MyProgress("正在请求数据,请等待...", obj =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在请求数据，请等待...");
                        using (HttpHelper client = new HttpHelper("修改用户接口", upload))
                        {
                            client.GetFromServer();
                        }
                        (obj as BackgroundWorker).ReportProgress(100, "数据请求完成，请等待...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("UserManagerPage页面修改用户请求", ex.ToString());
                    }
                }, obj =>
                {
                    // The title passed here is the action name, and Refresh appends the success or
                    // failure word to it.
                    Refresh(upload, "修改用户");
                }, true);
                progress.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("UserManagerPage页面修改用户", ex.ToString());
            }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        private void Refresh(UpLoadFiles upload, string title)
        {
            try
            {
                // upload.Result reports whether the exchange itself worked; the server's own
                // answer is the text of the first RESULT element. bool.Parse accepts only True or
                // False, ignoring case and surrounding spaces. Any other text, or a missing
                // element, throws, and the catch logs it without showing a message.
                if (upload.Result)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(upload.ResponseStr);
                    bool b = bool.Parse(xmldoc.GetElementsByTagName("RESULT")[0].InnerText);
                    if (b)
                    {
                        MessageBox.Show(title + "成功", MessageBoxStyle.HTBlue);
                        // On success the editor closes and the list is reloaded, so the grid
                        // reflects the change the server made.
                        this.bdEdit.Visibility = Visibility.Hidden;
                        LoadUserList();
                    }
                    else
                    {
                        // Covers a server answer of false. The else below covers a failed exchange
                        // and adds upload.Error to the message.
                        MessageBox.Show(title + "失败", MessageBoxStyle.HTOrange);
                    }
                }
                else
                {
                    MessageBox.Show(title + "失败 " + upload.Error, MessageBoxStyle.HTOrange);
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("UserManagerPage页面刷新页面", ex.ToString());
            }
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // An empty tbID marks a new account, because btnAdd_Click clears it. A filled tbID
            // marks an edit opened by Hyperlink_Click.
            if (string.IsNullOrEmpty(tbID.Text.Trim()))
            {
                Add();
            }
            else
            {
                Update("", "");
            }
        }
        #region 权限
        /// <summary>
        /// 循环生成权限checkbox
        /// </summary>
        /// <param name="qxlist"></param>
        public void AddQXList(List<QXCode> qxlist)
        {
            // Builds the tree recursively. A group node (IsRecord false) becomes a bold CheckBox
            // added straight to spQXList, indented 10 px per Level and followed at once by its own
            // subtree. The leaf nodes of one call are gathered into a single WrapPanel that is
            // appended after all siblings. For example, [group G with leaves a and b, then leaf c]
            // yields G, a panel holding a and b, then a panel holding c.
            if (qxlist != null && qxlist.Count > 0)
            {
                var wrapPanel = new WrapPanel();
                int conIndex = 0;
                foreach (var k in qxlist)
                {

                    CheckBox cb = new CheckBox();
                    // Name, RegisterName and FindName all use the node Id, so Ids must be unique
                    // across the tree and valid element names. Tag keeps the QXCode for the click,
                    // read and write code.
                    cb.Name = k.Id;
                    cb.Style = this.FindResource("cbCommon") as Style;
                    cb.Content = k.Name;
                    cb.Tag = k;
                    this.spQXList.RegisterName(k.Id, cb);
                    cb.Click += cbx_Click;
                    if (!k.IsRecord)
                    {
                        cb.FontWeight = FontWeights.Bold;
                        cb.Margin = new Thickness(10 * k.Level, 5, 10, 5);
                        spQXList.Children.Add(cb);
                        AddQXList(k.Children);
                    }
                    else
                    {
                        // The panel's margin is set again for each leaf, so it ends with the Level
                        // of the last leaf placed in it.
                        wrapPanel.Margin = new Thickness(10 * k.Level, 0, 0, 0);
                        wrapPanel.Children.Add(cb);
                    }
                    conIndex++;
                }
                if (wrapPanel.Children.Count > 0)
                {
                    spQXList.Children.Add(wrapPanel);
                }
            }
        }
        public void CheckedItems(QXCode qx)
        {
            // Walks upward from qx. The parent box is checked only when every child box found by
            // name is checked, and is unchecked otherwise; the same rule is then applied to the
            // grandparent, up to a node without a Parent. With children a and b under P, checking
            // only a leaves P unchecked, and checking b as well checks P. A child whose box cannot
            // be found counts as unchecked.
            if (qx.Parent != null && qx.Parent.Children != null && qx.Parent.Children.Count > 0)
            {
                int num = 0;
                foreach (var q in qx.Parent.Children)
                {
                    // FindName resolves against the names registered in spQXList by AddQXList.
                    CheckBox cb = this.spQXList.FindName(q.Id) as CheckBox;
                    if (cb != null)
                    {
                        if (cb.IsChecked == true)
                        {
                            num++;
                        }
                    }
                }
                CheckBox cbpar = this.spQXList.FindName(qx.Parent.Id) as CheckBox;
                if (cbpar != null)
                {
                    if (num == qx.Parent.Children.Count)
                    {
                        cbpar.IsChecked = true;
                    }
                    else
                    {
                        cbpar.IsChecked = false;
                    }
                }
                CheckedItems(qx.Parent);
            }
        }
        
        /// <summary>
        /// Pushes one state (true, false or null) down through every descendant of qx, depth first,
        /// without touching qx's own box. Callers check that qx.Children is not null before
        /// calling.
        /// </summary>
        private void CbxCheck(QXCode qx,bool? ischeck)
        {
            foreach(var q in qx.Children)
            {
                CheckBox cb = this.spQXList.FindName(q.Id) as CheckBox;
                if (cb != null)
                {
                    cb.IsChecked = ischeck;
                }
                if(q.Children != null)
                {
                    CbxCheck(q, ischeck);
                }
            }
        }
        /// <summary>
        /// 权限点击事件
        /// </summary>
        private void cbx_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The click has already toggled the box, so ancestors are recomputed first from
                // the new state, and then every descendant is set to match the clicked box.
                var current = sender as CheckBox;
                QXCode qx = current.Tag as QXCode;
                CheckedItems(qx);
                if (qx.Children != null)
                {
                    foreach (var q in qx.Children)
                    {
                        CheckBox cb = this.spQXList.FindName(q.Id) as CheckBox;
                        if (cb != null)
                        {
                            cb.IsChecked = current.IsChecked;
                        }
                        if (q.Children != null)
                        {
                            CbxCheck(q, current.IsChecked);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("UserManagerPage页面权限选择", ex.ToString());
            }
        }
        /// <summary>
        /// 从权限树里 获取选中的值用竖线分开
        /// </summary>
        /// <param name="panel">树</param>
        /// <param name="builder">StringBuilder</param>
        private void GetValueFromCheck(Panel panel, StringBuilder builder)
        {
            // Only checked leaf boxes (IsRecord) add their Value; group boxes are skipped even
            // when checked. Recursion follows WrapPanels, which is where AddQXList puts leaves,
            // and values are appended in tree order, each followed by '|'.
            foreach (UIElement element in panel.Children)
            {
                if (element is CheckBox)
                {
                    var checkbox = element as CheckBox;
                    QXCode qx = checkbox.Tag as QXCode;
                    if (checkbox.IsChecked == true && qx.IsRecord)
                    {
                        builder.Append(qx.Value);
                        builder.Append("|");
                    }
                }
                else if (element is WrapPanel)
                {
                    this.GetValueFromCheck((WrapPanel)element, builder);
                }
            }
        }
        /// <summary>
        /// 权限树里checkbox 选中
        /// </summary>
        /// <param name="panel">树</param>
        /// <param name="qxs">要选中的节点</param>
        private void SetValueToCheck(Panel panel, string[] qxs)
        {
            // Each box is first unchecked and is checked again only if its Value appears in qxs;
            // checking it also recomputes its ancestors. A group box comes before its leaves in
            // the panel, so after this reset it can be checked again by CheckedItems once all its
            // children are found checked.
            foreach (UIElement element in panel.Children)
            {
                if (element is CheckBox)
                {
                    var checkbox = element as CheckBox;
                    checkbox.IsChecked = false;
                    QXCode qx = checkbox.Tag as QXCode;
                    if (qxs.Contains(qx.Value))
                    {
                        checkbox.IsChecked = true;
                        CheckedItems(qx);
                    }
                }
                else if (element is WrapPanel)
                {
                    this.SetValueToCheck((WrapPanel)element, qxs);
                }
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 转义筛选表达式中 LIKE 的值
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Makes user text literal inside a DataColumn expression of the form LIKE '%...%'. The
            // wildcards * and %, and the brackets themselves, are wrapped in [], and a single
            // quote is doubled so it cannot end the string; for example, a*b'c becomes a[*]b''c.
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                    sb.Append('[').Append(ch).Append(']');
                else if (ch == '\'')
                    sb.Append("''");
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 查询
        /// </summary>
        private DataTable GetSearch()
        {
            // Returns null when there is no list or it has no rows; btnSearch_Click replaces that
            // null with an empty table.
            if (_dtUserList != null && _dtUserList.Rows.Count > 0)
            {
                DataTable dt = _dtUserList.Clone();
                // Each condition ends with " AND ", and the last five characters are trimmed
                // below, so "USERNAME like '%x%' AND " becomes "USERNAME like '%x%'".
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(this.txtSearchName.Text.Trim()))
                {
                    sb.AppendFormat("USERNAME like '%{0}%' AND ", EscapeLikeValue(txtSearchName.Text.Trim()));
                }
                if (!string.IsNullOrEmpty(this.txtSearchID.Text.Trim()))
                {
                    sb.AppendFormat("ZH_ID like '%{0}%' AND ", EscapeLikeValue(txtSearchID.Text.Trim()));
                }
                // The bureau condition applies only while the bureau filter is visible, which is
                // for SA users; no selection or "0" means all bureaus.
                if (spSWJG.Visibility == Visibility.Visible)
                {
                    if (!(txtSWJG.cbxJG.SelectedValue == null || txtSWJG.cbxJG.SelectedValue.ToString() == "0"))
                    {
                        sb.AppendFormat("ZGSWJG_DM='{0}' AND ", txtSWJG.cbxJG.SelectedValue);
                    }
                }
                // The agency condition applies for every role, with the same null or "0" meaning
                // all agencies.
                if (!(txtSBJBJG.cbxJG.SelectedValue == null || txtSBJBJG.cbxJG.SelectedValue.ToString() == "0"))
                {
                    sb.AppendFormat("SBJBJG_DM='{0}' AND ", txtSBJBJG.cbxJG.SelectedValue);
                }
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 5, 5);
                    // Matching rows are imported into a schema-only Clone, so the cached table
                    // itself is never narrowed.
                    DataRow[] rows = _dtUserList.Select(sb.ToString());
                    for (int i = 0; i < rows.Length; i++)
                    {
                        dt.ImportRow(rows[i]);
                    }
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // The sort applies only to DefaultView; dt.Rows keeps the order Select
                        // returned.
                        dt.DefaultView.Sort = "ZH_ID ASC";
                    }
                    return dt;
                }
                else
                {
                    // With no conditions, callers receive the cached table itself rather than a
                    // copy.
                    if(_dtUserList != null && _dtUserList.Rows.Count > 0)
                    {
                        _dtUserList.DefaultView.Sort = "ZH_ID ASC";
                    }
                    return _dtUserList;
                }
            }
            else
                return null;
        }
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               // A new search always starts on page 1.
               this.pageindex = 1;
                // A null result is replaced by an empty table, so the page arithmetic below still
                // works and yields 0 pages.
                DataTable dt = this.GetSearch() ?? new DataTable();
                if (dt != null && dt.Rows.Count > 0)
                {
                    lblNoOne.Visibility = Visibility.Hidden;
                }
                else
                {
                    lblNoOne.Visibility = Visibility.Visible;
                }
                // Ceiling division: 23 rows at 10 per page give 2 + 1 = 3 pages, and 0 rows give
                // 0.
                int leng = 0;
                if (dt.Rows.Count % pagesize == 0)
                {
                    leng = dt.Rows.Count / pagesize;
                }
                else
                {
                    leng = (dt.Rows.Count / pagesize) + 1;
                }
                DataTable newtable = GetPagedTable(dt, pageindex, pagesize);
                dgUserList.ItemsSource = newtable.DefaultView;
                // Zero pages sets pageindex to 0, which the navigation handlers treat as nothing
                // to page. GetPagedTable was already called with page 1, and for an empty table it
                // returns that table unchanged.
                if (leng == 0)
                {
                    pageindex = 0;
                }
                // txtPages is the editable page box that btnConfirm_Click reads, and txtPage shows
                // "current|count", such as "1|3".
                this.txtPages.Text = pageindex.ToString();
                this.txtPage.Text = pageindex + "|" + leng;
                // pagesize is positive, so the paging controls are shown here and hidden again
                // just below when there are no pages.
                if (pagesize > 0)
                {
                    this.txtPage3.Visibility = Visibility.Visible;
                    this.btnRefresh.Visibility = Visibility.Visible;
                }
                if (leng <= 0)
                {
                    this.txtPage3.Visibility = Visibility.Hidden;
                    this.btnRefresh.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("UserManagerPage页面查询", ex.ToString());
            }
        }
        #endregion

        #region  分页
        /// <summary>
        /// 实现分页显示
        /// </summary>
        /// <param name="dt">所源数据</param>
        /// <param name="PageIndex">显示页数</param>
        /// <param name="PageSize">每页显示记录数</param>
        /// <returns></returns>
        public DataTable GetPagedTable(DataTable dt, int PageIndex, int PageSize)
        {
            // Page 0, which means no pages, returns the source unchanged.
            if (PageIndex == 0)
                return dt;
            // Copy followed by Clear gives an empty table with the same columns.
            DataTable newdt = dt.Copy();
            newdt.Clear();

            int rowbegin = (PageIndex - 1) * PageSize;
            int rowend = PageIndex * PageSize;

            // When one page can hold every row, the source is returned as it is; for example, 7
            // rows at 10 per page.
            if (rowend - rowbegin >= dt.Rows.Count)
                return dt;

            // The last page is cut at the row count, so page 3 of 23 rows copies rows 20 to 22. A
            // page past the end yields an empty table, because rowbegin is then beyond the loop's
            // end.
            if (rowend > dt.Rows.Count)
                rowend = dt.Rows.Count;
            for (int i = rowbegin; i <= rowend - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                // Values are copied column by column, by name, into a new row of newdt.
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }
        /// <summary>
        /// 查询全部数据
        /// </summary>
        private void LoadUserList()
        {
            // Starts the reload; the request carries the operator's ID and bureau code. The
            // server's USERLIST then replaces _dtUserList, and the current filters are reapplied
            // through btnSearch_Click whether or not the request succeeded. After a failure the
            // previous cache is therefore shown again on page 1.
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_USERModel();
            MyProgress progress = new MyProgress("正在读取用户列表,请等待...", obj =>
            {
                (obj as BackgroundWorker).ReportProgress(0, "正在读取用户列表，请等待...");
                
                XmlTreeNode node = new XmlTreeNode("ROOT");
                node.ChildrenNode.Add(new XmlTreeNode("ZH_ID", CommonParam.UserInfo.ID));
                node.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", CommonParam.UserInfo.ZGSWJG_DM));
                HttpCommon.SetReport(upload, node);
                using (HttpHelper client = new HttpHelper("查询社保费用户", upload))
                {
                    client.GetFromServer();
                }
                
                (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
            }, obj =>
            {
                if (upload.Result)
                {
                    // The XML response is turned into a DataTable from its USERLIST elements.
                    _dtUserList=CommonFun.GetDTFromXml(upload.ResponseStr, "USERLIST");
                    // Adds an extra SWJG column, with no values, to the parsed table.
                    _dtUserList.Columns.Add("SWJG");
                    // dgUserList still shows the old page at this point, and btnSearch_Click sets
                    // this label again just below.
                    if (dgUserList.Items.Count > 0)
                    {
                        lblNoOne.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        lblNoOne.Visibility = Visibility.Visible;
                    }
                }
                btnSearch_Click(btnSearch, new RoutedEventArgs());
                // Any row selection is lost when the grid rebinds, so both status buttons stay
                // hidden until cbxItem_Click shows one.
                btnEn.Visibility = Visibility.Hidden;
                btnEnabled.Visibility = Visibility.Hidden;
            }, true);
            progress.Start();
        }
        #endregion
        #region 启用禁止
        /// <summary>
        /// 用户CheckBox事件
        /// </summary>
        private void cbxItem_Click(object sender, RoutedEventArgs e)
        {
            // Makes the first-column checkboxes act as a single choice, with every other realized
            // row unchecked. If the clicked box ends checked, its ZH_QYBZ decides which button
            // appears: "Y" (enabled) shows the disable button, and any other value shows the
            // enable button. If it ends unchecked, n stays 0 and both buttons are hidden.
            CheckBox current = sender as CheckBox;
            int n = 0;
            for (int i = 0; i < dgUserList.Items.Count; i++)
            {
                // Rows the grid has not generated have no container and are skipped, so their
                // boxes keep whatever state they hold.
                DataGridRow row = (DataGridRow)dgUserList.ItemContainerGenerator.ContainerFromIndex(i);
                if (row == null)
                {
                    continue;
                }
                FrameworkElement cellElement = dgUserList.Columns[0].GetCellContent(row);
                CheckBox ckb = ControlFactory.GetVisualChild<CheckBox>(cellElement);
                if (ckb != current)
                {
                    ckb.IsChecked = false;
                }
                else
                {
                    if (current.IsChecked == true)
                    {
                        n = n + 1;
                        //添加状态判断
                        DataRowView result = dgUserList.Items[i] as DataRowView;
                        if (result != null)
                        {
                            if (result["ZH_QYBZ"].ToString().ToUpper() == "Y")
                            {
                                this.btnEn.Visibility = Visibility.Hidden;
                                this.btnEnabled.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                this.btnEn.Visibility = Visibility.Visible;
                                this.btnEnabled.Visibility = Visibility.Hidden;
                            }
                        }
                    }
                }
            }
            if (n == 0)
            {
                this.btnEn.Visibility = Visibility.Hidden;
                this.btnEnabled.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// 禁用按钮
        /// </summary>
        private void btnEnabled_Click(object sender, RoutedEventArgs e)
        {
            SetStatus("禁用","N");
        }
        /// <summary>
        /// 启用按钮
        /// </summary>
        private void btnEn_Click(object sender, RoutedEventArgs e)
        {
            SetStatus("启用","Y");
        }
        /// <summary>
        /// 发送设置启用禁用状态请求
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="code">标志位</param>
        private void SetStatus(string title, string code)
        {
            // Looks for the single checked row among realized rows and reads the account ID from
            // that CheckBox's Tag. A second checked box stops with the same choose-one-user
            // message as finding none, and the operator's own account is refused.
            string account = string.Empty;
            for (int i = 0; i < dgUserList.Items.Count; i++)
            {
                DataGridRow row = (DataGridRow)dgUserList.ItemContainerGenerator.ContainerFromIndex(i);
                if (row == null)
                {
                    continue;
                }

                FrameworkElement cellElement = dgUserList.Columns[0].GetCellContent(row);
                CheckBox ckb = ControlFactory.GetVisualChild<CheckBox>(cellElement);
                if (!string.IsNullOrEmpty(account))
                {
                    if (ckb.IsChecked == true)
                    {
                        MessageBox.Show("请选择一个用户" + title, MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                if (ckb.IsChecked == true)
                {
                    account = ckb.Tag.ToString();
                }
            }
            if (string.IsNullOrEmpty(account))
            {
                MessageBox.Show("请选择一个用户" + title, MessageBoxStyle.HTOrange);
            }
            else
            {
                if(account == CommonParam.UserInfo.ID)
                {
                    MessageBox.Show("不能启用禁用自身", MessageBoxStyle.HTOrange);
                    return;
                }
                XmlTreeNode node = new XmlTreeNode("ROOT");
                node.ChildrenNode.Add(new XmlTreeNode("ZH_ID", account));
                // YHXX "N" together with QYBZ marks a status change on the same ZHGL_02 request
                // type that Update sends with "Y". code is "N" to disable and "Y" to enable.
                node.ChildrenNode.Add(new XmlTreeNode("YHXX", "N"));
                node.ChildrenNode.Add(new XmlTreeNode("QYBZ", code));
                UpLoadFiles upload = UpLoadFactory.CreateZHGL_02Model();
                HttpCommon.SetReport(upload, node);
                MyProgress progress = new MyProgress("正在请求数据,请等待...", obj =>
                {
                    (obj as BackgroundWorker).ReportProgress(0, "正在请求数据，请等待...");
                    using (HttpHelper client = new HttpHelper("修改用户接口", upload))
                    {
                        client.GetFromServer();
                    }
                    (obj as BackgroundWorker).ReportProgress(100, "数据请求完成，请等待...");
                }, obj =>
                {
                    // The title becomes the disable or enable wording plus the user suffix in
                    // Refresh's message.
                    Refresh(upload, title + "用户");
                }, true);
                progress.Start();
            }
        }
        #endregion

        private void cmbUserRole_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // SelectedValue is held as dynamic, so == "Y" compares string values at run time. A
            // null selection matches neither branch and changes nothing.
            dynamic role = this.cmbUserRole.cbxJG.SelectedValue;
            if(role == "Y")
            {
                // Bank-role users get no agency picker. The agency is shown as text and is found
                // by the same first-sub-office rule Add uses for ZH_JG.
                this.cmbJBJG.Visibility = Visibility.Collapsed;
                this.txtSBJGMC.Visibility = Visibility.Visible;
                if(CommonParam.UserInfo.USER_ROLE == "SA")
                {
                    this.cmbSWJG.Visibility = Visibility.Collapsed;
                    this.txtSWJGMC.Visibility = Visibility.Visible;
                    this.txtSWJGMC.Text = "国家税务总局天津市滨海新区税务局";
                    this.txtSBJGMC.Text = "国家税务总局天津市滨海新区税务局第一税务所";
                }
                else
                {
                    var db = DBHelper.GetDBS();
                    var model = db.Query<JGCode>(s => s.SWJGDM == CommonParam.UserInfo.ZGSWJG_DM).ToList();
                    db.Close();
                    foreach(var item in model)
                    {
                        if(item.SWJGMC == CommonParam.UserInfo.ZGSWJG_MC)
                        {
                            if(item.Name.Contains("税务局第一税务所"))
                            {
                                this.txtSBJGMC.Text = item.Name;break;
                            }
                        }
                    }
                }
                // Bank-role users get a fixed default permission set ticked in the tree, which the
                // operator can still change before saving.
                string qxbz = "BHCXJM_GRSB|CXJM_JFCX_ALL|BHCXJM_GRSB_YL|LHJYRY_RCSB|LHJYRY_BJSB|LHJYRY_SBCX";
                if (!string.IsNullOrEmpty(qxbz))
                {
                    string[] qxs = qxbz.Split('|');
                    SetValueToCheck(spQXList, qxs);
                }
            }
            else if(role == "N")
            {
                // Non-bank users pick an agency. SA users pick a bureau first, and
                // addcmbSWJG_SelectionChanged then fills the agency combo.
                this.txtSBJGMC.Visibility = Visibility.Collapsed;
                this.cmbJBJG.Visibility = Visibility.Visible;
                if (CommonParam.UserInfo.USER_ROLE == "SA")
                {
                    this.cmbSWJG.Visibility = Visibility.Visible;
                    this.txtSWJGMC.Visibility = Visibility.Collapsed;
                    var db = DBHelper.GetDBS();
                    var model = db.Query<JGCode>().ToList();
                    db.Close();
                    // Keeps the first row per SWJGDM, as in Initial, but without an all entry,
                    // since a real bureau must be chosen.
                    List<JGCode> swjg = new List<JGCode>();
                    foreach (var item in model)
                    {
                        if (swjg.Count(c => c.SWJGDM == item.SWJGDM) == 0)
                        {
                            JGCode j2 = new JGCode();
                            j2.SWJGDM = item.SWJGDM;
                            j2.SWJGMC = item.SWJGMC;
                            swjg.Add(j2);
                        }
                    }
                    this.cmbSWJG.cbxJG.SelectionChanged += new SelectionChangedEventHandler(addcmbSWJG_SelectionChanged);
                    this.cmbSWJG.cbxJG.ItemsSource = swjg;
                    this.cmbSWJG.cbxJG.DisplayMemberPath = "SWJGMC";
                    this.cmbSWJG.cbxJG.SelectedValuePath = "SWJGDM";
                }
                else
                {
                    this.cmbSWJG.Visibility = Visibility.Collapsed;
                    this.txtSWJGMC.Visibility = Visibility.Visible;
                    var db = DBHelper.GetDBS();
                    var model = db.Query<JGCode>(s => s.SWJGDM == CommonParam.UserInfo.ZGSWJG_DM).ToList();
                    db.Close();
                    // Non-SA users choose among the agencies of their own bureau, and this list
                    // has no all entry.
                    this.cmbJBJG.cbxJG.ItemsSource = model;
                    this.cmbJBJG.cbxJG.DisplayMemberPath = "Name";
                    this.cmbJBJG.cbxJG.SelectedValuePath = "Code";
                }
                // Every permission box is reset before the operator picks permissions for a
                // non-bank user.
                string[] qxs = new string[] {""};
                SetValueToCheck(spQXList,qxs);
            }
        }
        private void addcmbSWJG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Refills the edit form's agency combo with the chosen bureau's agencies; a null
            // selection leaves it unchanged.
            if (cmbSWJG.cbxJG.SelectedValue != null)
            {
                var db = DBHelper.GetDBS();
                var model = db.Query<JGCode>(s => s.SWJGDM == cmbSWJG.cbxJG.SelectedValue.ToString()).ToList();
                db.Close();
                this.cmbJBJG.cbxJG.ItemsSource = model;
                this.cmbJBJG.cbxJG.DisplayMemberPath = "Name";
                this.cmbJBJG.cbxJG.SelectedValuePath = "Code";
            }
        }
        /// <summary>
        /// 详情
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The link's Tag holds the grid row's DataRowView. The editor switches to edit
                // mode by hiding the role, bureau and agency pickers and showing the account ID.
                Hyperlink current = sender as Hyperlink;
                DataRowView result = current.Tag as DataRowView;
                this.cmbUserRole.Visibility = Visibility.Collapsed;
                this.lbluserRole.Visibility = Visibility.Collapsed;
                this.cmbJBJG.Visibility = Visibility.Collapsed;
                this.cmbSWJG.Visibility = Visibility.Collapsed;
                this.txtSWJGMC.Visibility = Visibility.Visible;
                this.txtSBJGMC.Visibility = Visibility.Visible;
                this.tbID.Visibility = Visibility.Visible;
                this.lblId.Visibility = Visibility.Visible;
                // Disabled accounts (ZH_QYBZ not "Y") are refused. The visibility changes above
                // have already been made, but bdEdit is not shown.
                string qiyong = result["ZH_QYBZ"].ToString();
                if(qiyong.ToUpper() != "Y")
                {
                    MessageBox.Show("请启用该账户后再进行修改",MessageBoxStyle.HTOrange);
                    return;
                }
                // Filling tbID is what makes btnSave_Click call Update instead of Add.
                this.tbID.Text = result["ZH_ID"].ToString();
                this.txtUserName.Text = result["USERNAME"].ToString();
                this.txtSWJGMC.Text = result["ZGSWJG_MC"].ToString();
                this.txtSBJGMC.Text = result["ZH_JGMC"].ToString();
                this.txtXM.Text = result["XM"].ToString();
                this.txtSFZ.Text = result["SFZJHM"].ToString();
                this.txtRole.Text = result["SFZJHM"].ToString();
                // txtRole ends up holding USERROLE, which Update checks for "U".
                this.txtRole.Text = result["USERROLE"].ToString();
                string qxbz = result["ZH_QX"].ToString();
                // An account with no stored permissions gets every box unchecked.
                if (!string.IsNullOrEmpty(qxbz))
                {
                    string[] qxs = qxbz.Split('|');
                    SetValueToCheck(spQXList, qxs);
                }
                else
                {
                    SetValueToCheck(spQXList, new string[0]);
                }
                this.bdEdit.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                CommonFun.Log("UserManagerPage页面详情", ex.ToString());
            }
        }
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing tbID puts btnSave_Click into create mode.
                this.tbID.Text = "";
                this.cmbUserRole.Visibility = Visibility.Visible;
                this.lbluserRole.Visibility = Visibility.Visible;
                this.txtSBJGMC.Visibility = Visibility.Visible;
                this.cmbJBJG.Visibility = Visibility.Collapsed;
                this.cmbSWJG.Visibility = Visibility.Collapsed;
                this.lblId.Visibility = Visibility.Collapsed;
                this.tbID.Visibility = Visibility.Collapsed;
                // The user name is editable for a new account.
                this.txtUserName.IsReadOnly = false;
                var model = new List<UserRole>();
                UserRole u1 = new UserRole()
                {
                    UserRoleID = "Y",
                    UserRoleName = "银行人员"
                };
                UserRole u2 = new UserRole()
                {
                    UserRoleID = "N",
                    UserRoleName = "非银行人员"
                };
                model.Add(u1);
                model.Add(u2);
                this.cmbUserRole.cbxJG.SelectionChanged += new SelectionChangedEventHandler(cmbUserRole_SelectedIndexChanged);
                this.cmbUserRole.cbxJG.ItemsSource = model;
                this.cmbUserRole.cbxJG.DisplayMemberPath = "UserRoleName";
                this.cmbUserRole.cbxJG.SelectedValuePath = "UserRoleID";
                // Selecting index 0 chooses the bank role. When this changes the selection,
                // cmbUserRole_SelectedIndexChanged runs for "Y".
                this.cmbUserRole.cbxJG.SelectedIndex = 0;
                this.txtUserName.Text = "";
                // Sets the default bureau and agency text: fixed names for SA users, otherwise the
                // operator's own bureau and its first-sub-office agency.
                if (CommonParam.UserInfo.USER_ROLE == "SA")
                {
                    this.txtSWJGMC.Text = "国家税务总局天津市滨海新区税务局";
                    this.txtSBJGMC.Text = "国家税务总局天津市滨海新区税务局第一税务所";
                }
                else
                {
                    this.txtSWJGMC.Text = CommonParam.UserInfo.ZGSWJG_MC;
                    var db = DBHelper.GetDBS();
                    var swjgs = db.Query<JGCode>(s => s.SWJGDM == CommonParam.UserInfo.ZGSWJG_DM).ToList();
                    db.Close();
                    foreach(var item in swjgs)
                    {
                        if(item.SWJGMC == CommonParam.UserInfo.ZGSWJG_MC)
                        {
                            if(item.Name.Contains("税务局第一税务所"))
                            {
                                this.txtSBJGMC.Text = item.Name;break;
                            }
                        }
                    }
                }
                this.txtXM.Text = "";
                this.txtSFZ.Text = "";
                // The bank-role default permissions are applied here too, so they are set even
                // when the selection above raises no change.
                string qxbz = "BHCXJM_GRSB|CXJM_JFCX_ALL|BHCXJM_GRSB_YL|LHJYRY_RCSB|LHJYRY_BJSB|LHJYRY_SBCX";
                if (!string.IsNullOrEmpty(qxbz))
                {
                    string[] qxs = qxbz.Split('|');
                    SetValueToCheck(spQXList, qxs);
                }
                this.bdEdit.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                CommonFun.Log("UserManagerPage页面新增", ex.ToString());
            }
        }
        #region 分页输入按钮
        /// <summary>
        /// 首页
        /// </summary>
        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            // pageindex 0 means the current result has no pages, so the click does nothing.
            if (pageindex == 0) { }
            else
            {
                // Each navigation handler recomputes the filtered table and page count from the
                // filter controls as they are now. Changing a filter without pressing search
                // therefore changes which rows the next page shows.
                DataTable dt = GetSearch();
                int leng = 0;
                if (dt.Rows.Count % pagesize == 0)
                {
                    leng = dt.Rows.Count / pagesize;
                }
                else
                {
                    leng = (dt.Rows.Count / pagesize) + 1;
                }
                // Goes to page 1, or to 0 when there are no rows.
                if (leng == 0)
                {
                    pageindex = 0;
                }
                else
                {
                    pageindex = 1;
                }
                DataTable newtable = GetPagedTable(dt, pageindex, pagesize);
                dgUserList.ItemsSource = newtable.DefaultView;
                this.txtPage.Text = pageindex + "|" + leng;
            }
        }
        /// <summary>
        /// 上一页
        /// </summary>
        private void btnNext1_Click(object sender, RoutedEventArgs e)
        {
            if (pageindex == 0) { }
            else
            {
                DataTable dt = GetSearch();
                int leng = 0;
                if (dt.Rows.Count % pagesize == 0)
                {
                    leng = dt.Rows.Count / pagesize;
                }
                else
                {
                    leng = (dt.Rows.Count / pagesize) + 1;
                }
                // Stepping back before page 1 restores page 1 and shows a message without
                // rebinding the grid.
                pageindex--;
                if (pageindex < 1)
                {
                    pageindex = 1;
                    MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
                }
                else
                {
                    DataTable newtable = GetPagedTable(dt, pageindex, pagesize);
                    dgUserList.ItemsSource = newtable.DefaultView;
                    this.txtPage.Text = pageindex + "|" + leng;
                }
            }
        }
        /// <summary>
        /// 下一页
        /// </summary>
        private void btnNext2_Click(object sender, RoutedEventArgs e)
        {
            if (pageindex == 0) { }
            else
            {
                DataTable dt = GetSearch();
                int leng = 0;
                if (dt.Rows.Count % pagesize == 0)
                {
                    leng = dt.Rows.Count / pagesize;
                }
                else
                {
                    leng = (dt.Rows.Count / pagesize) + 1;
                }
                // Stepping past the last page restores it and shows a message without rebinding.
                // On page 3 of 3 the index goes to 4 and back to 3.
                pageindex++;
                if (pageindex > leng)
                {
                    pageindex = leng;
                    MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
                }
                else
                {
                    DataTable newtable = GetPagedTable(dt, pageindex, pagesize);
                    dgUserList.ItemsSource = newtable.DefaultView;
                    this.txtPage.Text = pageindex + "|" + leng;
                }
            }
        }
        /// <summary>
        /// 尾页
        /// </summary>
        public void btnLast_Click(object sender, RoutedEventArgs e)
        {
            if (pageindex == 0) { }
            else
            {
                DataTable dt = GetSearch();
                int leng = 0;
                if (dt.Rows.Count % pagesize == 0)
                {
                    leng = dt.Rows.Count / pagesize;
                }
                else
                {
                    leng = (dt.Rows.Count / pagesize) + 1;
                }
                // Jumps to the page count; 23 rows give page 3, showing rows 20 to 22.
                pageindex = leng;
                DataTable newtable = GetPagedTable(dt, pageindex, pagesize);
                dgUserList.ItemsSource = newtable.DefaultView;
                this.txtPage.Text = pageindex + "|" + leng;

            }
        }
        /// <summary>
        /// 跳转页面
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            if (pageindex == 0) { }
            else
            {
                DataTable dt = GetSearch();
                int leng = 0;
                if (dt.Rows.Count % pagesize == 0)
                {
                    leng = dt.Rows.Count / pagesize;
                }
                else
                {
                    leng = (dt.Rows.Count / pagesize) + 1;
                }
                // The typed page must parse as an int. A value below 1 shows page 1 and a value
                // above the count shows the last page, each with a message.
                string a = this.txtPages.Text;
                int b = 0;
                if (!int.TryParse(a, out b))
                {
                    MessageBox.Show("请正确输入页码", MessageBoxStyle.HTOrange);
                    return;
                }
                pageindex = b;
                if (b < 1)
                {
                    MessageBox.Show("输入页码不能小于1,请重新输入。", MessageBoxStyle.HTOrange);
                    pageindex = 1;
                    DataTable newtable = GetPagedTable(dt, pageindex, pagesize);
                    dgUserList.ItemsSource = newtable.DefaultView;
                    this.txtPage.Text = pageindex + "|" + leng;
                    return;
                }
                // The typed page is bound before the upper-bound check. When it lies past the end,
                // that result is replaced just below by the last page.
                DataTable newtable1 = GetPagedTable(dt, pageindex, pagesize);
                dgUserList.ItemsSource = newtable1.DefaultView;
                this.txtPage.Text = pageindex + "|" + leng;
                if (b > leng)
                {
                    MessageBox.Show("输入超过最大页数，请重新输入。", MessageBoxStyle.HTOrange);
                    pageindex = leng;
                    DataTable newtable2 = GetPagedTable(dt, pageindex, pagesize);
                    dgUserList.ItemsSource = newtable2.DefaultView;
                    this.txtPage.Text = pageindex + "|" + leng;
                    return;
                }
                DataTable newtable3 = GetPagedTable(dt, pageindex, pagesize);
                dgUserList.ItemsSource = newtable3.DefaultView;

                if (pageindex == 0)
                    return;
                this.txtPage.Text = pageindex + "|" + leng;
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes the editor without saving. The entered values stay in the fields until
            // btnAdd_Click or Hyperlink_Click overwrites them.
            this.bdEdit.Visibility = Visibility.Hidden;
        }
        #endregion

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the list from the server and reapplies the current filters on page 1.
            LoadUserList();
        }
    }
}
