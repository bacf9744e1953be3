/*
 * Drives the flexible-employment declaration sheets and the pension special-payment helper without
 * a window. Each sheet test loads the sheet class's template into a stub Worksheet, feeds the
 * sheet hand-built XML replies, and reads the filled cells back by row and column. It then builds
 * the save or update request from the sheet, checking both the request object and, where one is
 * written, the XML file under the program directory. Cbxz and Reply assemble the reply text by
 * string concatenation. The class shares the "db4o files" collection with the database tests
 * because some tests rebuild dbs.yap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.TSJFModel;
using unvell.ReoGrid;
using unvell.ReoGrid.CellTypes;
using Xunit;
using lhjyModel = MelraFen.Model.lhjyModel;

namespace MelraFen.Tests
{
    /// <summary>
    /// 灵活就业人员申报（登记回执填表、勾选行生成保存请求）、参保信息页的修改缴费基数与城乡居民养老特殊缴费（回执取期次、保存请求）
    /// </summary>
    [Collection("db4o files")]
    public class FlexibleTests
    {
        static FlexibleTests()
        {
            // Mono 给测试 AppDomain 的 BaseDirectory 不带末尾的 '/'，而程序按 BaseDirectory + "cellfiles\\..." 拼接路径
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/") && !AppDomain.CurrentDomain.BaseDirectory.EndsWith("\\"))
            {
                // BaseDirectory has no setter, so the trailing slash is added to ApplicationBase
                // on the domain's setup object, reached through a non-public property; a static
                // constructor does this once, before any test in the class runs.
                var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
                setup.ApplicationBase += "/";
            }
        }

        static string Cbxz(string zsxm, string mc, string jfbl, string ksjfyf)
        {
            // One insured item: the same name fills both zsxmMc and zspmMc, payment starts in
            // month ksjfyf and runs to 9999-12, and jfbl is the rate.
            return "<lhjyCbxz><zsxmDm>" + zsxm + "</zsxmDm><zsxmMc>" + mc + "</zsxmMc><zspmMc>" + mc + "</zspmMc><zszmMc>一般人员</zszmMc>" +
                "<ksjfyf>" + ksjfyf + "</ksjfyf><tzjfyf>9999-12</tzjfyf><JFBL>" + jfbl + "</JFBL></lhjyCbxz>";
        }

        /// <summary>
        /// QUERY_SBF_LHJY_DJXX 回执：养老自2023-01、医疗自2024-02参保
        /// </summary>
        static string Reply(string lhjyBz, string tzyf)
        {
            // lhjyBz goes into LHJY_BZ and tzyf into TZYF. CSXX gives the bases 4000 (pension) and
            // 3500 (medical), and 3800 and 3300 as the earlier bases, which the back-payment test
            // expects before the TZYF month.
            return "<ROOT><SBDJ_SBF_CODE>00000</SBDJ_SBF_CODE><LHJY_BZ>" + lhjyBz + "</LHJY_BZ><LHJY_JK_MESS>未办理灵活就业登记</LHJY_JK_MESS>" +
                "<DJ_ZRR><XM>张三</XM><NSRSBH>91120101</NSRSBH><SFZJLX_DM>201</SFZJLX_DM><SFZJHM>120101199001011234</SFZJHM></DJ_ZRR><DJ_SBF><DJXH>10012</DJXH></DJ_SBF>" +
                "<LHJY_RDXX><lhjyDjxxList><djxx><zgswjgDm>11201010000</zgswjgDm><zgswjgMc>和平区税务局</zgswjgMc><lhjyCbxxList><lhjyCbxx>" +
                "<sbjbjgDm>12010100</sbjbjgDm><sbjbjgMc>和平区社保中心</sbjbjgMc><lhjysbbm>R001</lhjysbbm><lhjyCbxzList>" +
                Cbxz("10210", "养老保险费", "0.16", "2023-01") + Cbxz("10212", "医疗保险费", "0.08", "2024-02") +
                "</lhjyCbxzList></lhjyCbxx></lhjyCbxxList></djxx></lhjyDjxxList></LHJY_RDXX>" +
                "<CSXX><SBJKYH>工商银行</SBJKYH><YBRY_YLAOBXJS_XX>4000</YBRY_YLAOBXJS_XX><YBRY_YLBXJS_XX>3500</YBRY_YLBXJS_XX>" +
                "<Y_YBRY_YLAOBXJS_XX>3800</Y_YBRY_YLAOBXJS_XX><Y_YBRY_YLBXJS_XX>3300</Y_YBRY_YLBXJS_XX><XJRQ>20241231</XJRQ><TZYF>" + tzyf + "</TZYF></CSXX></ROOT>";
        }

        /// <summary>
        /// 页面的查询路径：载入模板，设申报类型与月份，ReadData、SetDataToSheet
        /// </summary>
        static HTPersonalLHRCSheet Query(Worksheet ws, string sblx, string reply, QueryModel query)
        {
            HTPersonalLHRCSheet sheet = new HTPersonalLHRCSheet();
            ws.Load(sheet.GetFileName());
            sheet.Load(ws);
            sheet.Sblx = sblx;
            // January and February 2024 with medical starting 2024-02 give three rows: pension for
            // both months, then medical for February.
            sheet.Months = new List<DateTime> { new DateTime(2024, 1, 1), new DateTime(2024, 2, 1) };
            sheet.SetRDXXZRRFromDB(ws, query);
            sheet.SetDataToSheet(ws, sheet.ReadData(query, reply));
            return sheet;
        }

        static void Pick(Worksheet ws, params int[] rows)
        {
            // Data rows start at sheet row 5, so index 0 ticks the check box in column A of row 5;
            // setting IsChecked writes true into that cell's Data.
            foreach (int r in rows)
                ((CheckBoxCell)ws.GetCell(5 + r, 0).Body).IsChecked = true;
        }

        [Fact]
        public void DailyDeclarationFillsTheSheetAndSavesThePickedMonths()
        {
            Worksheet ws = new Worksheet();
            QueryModel query = new QueryModel();
            HTPersonalLHRCSheet sheet = Query(ws, "1", Reply("Y", ""), query);

            Assert.True(string.IsNullOrEmpty(query.Message));
            Assert.Equal("缴费人名称：张三", ws.GetCell("G2").Data);
            Assert.Equal("和平区社保中心", ws.GetCell("C4").Data);
            // 每月每险种一行，医疗2024-02起才参保
            Assert.Equal(new object[] { "养老保险费", "养老保险费", "医疗保险费" }, new[] { ws[5, 2], ws[6, 2], ws[7, 2] });
            Assert.Equal("2024年02月", ws[7, 6]);
            Assert.Equal("合计", ws[8, 0]);
            // The total 1560 is 640 + 640 + 280: 4000 × 0.16 for each pension month plus 3500 ×
            // 0.08 for February's medical row.
            Assert.Equal((object)1560.0, ws[8, 9]);

            // Ticking rows 0 and 2 saves January's pension and February's medical rows, so FEHJ is
            // 640 + 280 = 920.00.
            Pick(ws, 0, 2);
            UpLoadFiles upload = sheet.GetReportData(ws, UpLoadFactory.CreateSBF_LHJY_YJFKPZBC());

            Assert.True(upload.Result, upload.Error);
            var request = (lhjyModel.LHJY_SB_SAVE_Request)upload.Tag;
            Assert.Equal(new[] { "202401", "202402" }, request.PZXXLIST.Select(p => p.JFNY));
            Assert.Equal(new[] { "4000", "3500" }, request.PZXXLIST.Select(p => p.JFJS));
            Assert.Equal(new[] { "0.16", "0.08" }, request.PZXXLIST.Select(p => p.JFBL));
            Assert.Equal(new[] { "640.00", "280.00" }, request.PZXXLIST.Select(p => p.YJFE));
            Assert.Equal("工商银行", upload.SBJKYH);
            XmlDocument doc = new XmlDocument();
            // GetReportData also writes the request as an XML file under DirName in the program
            // directory, and the test reads it back from there.
            doc.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
            Assert.Equal("1", doc.SelectSingleNode("/ROOT/SBLX").InnerText);
            Assert.Equal("10012", doc.SelectSingleNode("/ROOT/DJXH").InnerText);
            Assert.Equal("920.00", doc.SelectSingleNode("/ROOT/FEHJ").InnerText);
            Assert.Equal(2, doc.SelectNodes("/ROOT/PZXXLIST").Count);
        }

        [Fact]
        public void BackPaymentUsesPriorBasesBeforeTzyfAndTheEditedBase()
        {
            Worksheet ws = new Worksheet();
            // Type "2" with TZYF "2": January's pension row falls before month 2 and takes the
            // earlier base 3800, while February's rows keep 4000 and 3500.
            HTPersonalLHRCSheet sheet = Query(ws, "2", Reply("Y", "2"), new QueryModel());

            // 调整月份2月之前用原基数
            Assert.Equal(new object[] { "3800", "4000", "3500" }, new[] { ws[5, 7], ws[6, 7], ws[7, 7] });
            ws[6, 7] = "5000";
            // Editing the base recomputes the row's amount at once: 5000 × 0.16 = 800.00.
            Assert.Equal("800.00", ws[6, 9]);

            Pick(ws, 0, 1);
            var request = (lhjyModel.LHJY_SB_SAVE_Request)sheet.GetReportData(ws, UpLoadFactory.CreateSBF_LHJY_YJFKPZBC()).Tag;
            Assert.Equal("2", request.DeclarationType);
            Assert.Equal("2", request.TZYF);
            Assert.Equal(new[] { "3800", "5000" }, request.PZXXLIST.Select(p => p.JFJS));
            // 1408.00 is 3800 × 0.16 + 5000 × 0.16 = 608 + 800.
            Assert.Equal("1408.00", request.FEHJ);

            // A base with a fraction fails the check; the error counts data rows from 1, so sheet
            // row 6 is reported as row 2.
            ws[6, 7] = "5000.5";
            UpLoadFiles upload = sheet.GetReportData(ws, UpLoadFactory.CreateSBF_LHJY_YJFKPZBC());
            Assert.False(upload.Result);
            Assert.Equal("第2行缴费基数须为整数", upload.Error);
        }

        [Fact]
        public void ReplyWithoutRegistrationGivesItsMessageAndNoRequest()
        {
            Worksheet ws = new Worksheet();
            QueryModel query = new QueryModel();
            HTPersonalLHRCSheet sheet = Query(ws, "1", Reply("N", ""), query);

            // With LHJY_BZ "N" the reply's LHJY_JK_MESS lands in query.Message, the name cell
            // stays empty and GetReportData returns a failed result with no request.
            Assert.Equal("未办理灵活就业登记", query.Message);
            Assert.Null(ws.GetCell("G2").Data);
            UpLoadFiles upload = sheet.GetReportData(ws, UpLoadFactory.CreateSBF_LHJY_YJFKPZBC());
            Assert.False(upload.Result);
            Assert.Null(upload.Tag);
        }

        /// <summary>
        /// CommonPage("lh-sb") 的 HTFreePage：登记信息（HTFreeSearchSheet）缓存登记，基础数据回执填表，改基数后生成修改缴费基数请求
        /// </summary>
        [Fact]
        public void BaseDataFillsTheSheetAndTheEditedBaseGoesToUpdateJfjs()
        {
            // dbs.yap is rebuilt from the code tables before the registration and the sheet are
            // read.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "dbs.yap");
            DBHelper.Initial();
            CommonParam.UserInfo.SBJBJG_DM = "12010100";
            // ws[9,1] is expected to show this name, since the base-data reply below carries only
            // the office code.
            CommonParam.UserInfo.JGModel = new JGCode { Name = "和平区税务局" };
            // 同 CommonPage 的查询：先查缓存再读回执，query.Message 为 "" 才填表
            QueryModel reg = new QueryModel { Nsrsbh = "91120101LHJYJS01" };
            HTFreeSearchSheet search = new HTFreeSearchSheet();
            search.GetDataFromDB(reg);
            // The CBXZ_ID values C1 and C2 given here for each item code come back in the update
            // request at the end, so the registration read here is what the later sheet uses.
            search.ReadData(reg, "<ROOT><LHJY_BZ>Y</LHJY_BZ><DJ_ZRR><XM>王五</XM><NSRSBH>91120101LHJYJS01</NSRSBH></DJ_ZRR><DJ_SBF><DJXH>10013</DJXH></DJ_SBF><LHJY_RDXX><CBXX>" +
                "<CBXZ><CBXZ_ID>C1</CBXZ_ID><ZSPM_DM>102010700</ZSPM_DM></CBXZ><CBXZ><CBXZ_ID>C2</CBXZ_ID><ZSPM_DM>102030700</ZSPM_DM></CBXZ></CBXX></LHJY_RDXX></ROOT>");
            Assert.Equal("", reg.Message);
            // {1} is the levy item code, and the item code is that code plus "0700": 10201 gives
            // 102010700 and 10203 gives 102030700.
            string hdxx = "<HDXX><HD_ID>H{0}</HD_ID><SBJBJG_DM>12010100</SBJBJG_DM><SBBM>R9</SBBM><SSSQ_Q>2024-01</SSSQ_Q><SSSQ_Z>2024-03</SSSQ_Z>" +
                "<ZSXM_DM>{1}</ZSXM_DM><ZSPM_DM>{1}0700</ZSPM_DM><JFJS>4000</JFJS><JFBL>{2}</JFBL><YJFE>{3}</YJFE></HDXX>";
            QueryModel query = new QueryModel { Nsrsbh = reg.Nsrsbh, Djxh = reg.Djxh, StartTime = new DateTime(2024, 1, 1), EndTime = new DateTime(2024, 3, 1) };
            Worksheet ws = new Worksheet();
            HTFreeMultSheet sheet = new HTFreeMultSheet();
            ws.Load(sheet.GetFileName());
            sheet.Load(ws);
            sheet.SetRDXXZRRFromDB(ws, query);
            sheet.SetDataToSheet(ws, sheet.ReadData(query, "<ROOT><LHJY_JCSJ>" + string.Format(hdxx, 1, "10201", "0.16", "640") + string.Format(hdxx, 2, "10203", "0.08", "320") + "</LHJY_JCSJ></ROOT>"));

            // Data rows start at sheet row 6 in this template, one per HDXX entry, numbered from 1
            // in column A.
            Assert.Equal(new object[] { 1, "灵活就业人员基本养老保险", "2024年01月", "4000" }, new[] { ws[6, 0], ws[6, 2], ws[6, 6], ws[6, 8] });
            Assert.Equal(new object[] { 2, "灵活就业人员基本医疗保险" }, new[] { ws[7, 0], ws[7, 2] });
            // 960 is the sum of the two YJFE amounts, 640 and 320.
            Assert.Equal((object)960.0, ws[8, 10]);
            Assert.Equal(new object[] { "缴费人识别号：91120101LHJYJS01", "缴费人名称：王五", "和平区税务局" }, new[] { ws.GetCell("A2").Data, ws.GetCell("G2").Data, ws[9, 1] });

            // Only the medical row's base is changed; the request still lists both items, the
            // untouched one with its original 4000.
            ws[7, 8] = "5000";
            UpLoadFiles upload = UpLoadFactory.CreateUPDATE_LHJY_JFJSModel();
            upload.Nsrsbh = query.Nsrsbh;
            upload.Djxh = query.Djxh;
            // GetXGJSFromSheet sets Result and puts the request XML into PostData, which is parsed
            // below.
            sheet.GetXGJSFromSheet(ws, upload);

            Assert.True(upload.Result);
            XElement root = XDocument.Parse(upload.PostData).Root;
            Assert.Equal("10013", (string)root.Element("DJXH"));
            Assert.Equal(new[] { "C1|102010700|4000", "C2|102030700|5000" },
                root.Element("LHJY_HDXX").Elements("HDXX").Select(h => (string)h.Element("CBXZ_ID") + "|" + (string)h.Element("ZSPM_DM") + "|" + (string)h.Element("JFJSQR_JE")));
        }

        [Fact]
        public void PensionSpecialPaymentSavesTheQueriedPeriods()
        {
            // {0} numbers the record id, {1} is both the start and end of its period and {2} its
            // amount.
            string djxx = "<djxx><cxjmhdid>H{0}</cxjmhdid><fkssqq>{1}</fkssqq><fkssqz>{1}</fkssqz><zsxmDm>10210</zsxmDm><yjfe>{2}</yjfe><cxjmsbbm>S1</cxjmsbbm></djxx>";
            string xml = "<ROOT><TSJF_JK_CODE>00000</TSJF_JK_CODE><SBJKYH>工商银行</SBJKYH>" +
                "<DJ_ZRR><XM>李四</XM><NSRSBH>91120102</NSRSBH><SFZJLX_DM>201</SFZJLX_DM><SFZJHM>120101195001011234</SFZJHM><DJXH>20034</DJXH></DJ_ZRR>" +
                "<TSJF_RDXX><tsjfDjxxList>" + string.Format(djxx, 1, "2015-01", "1200") + string.Format(djxx, 2, "2016-01", "1500") + "</tsjfDjxxList></TSJF_RDXX></ROOT>";
            var reply = CommonFun.GetModelFromXML<QUERY_TSJFYLAODJXX_Response>(xml);

            string message;
            // One PZXXLIST per djxx entry, in reply order.
            List<PZXXLIST> periods = YangLaoTsjfHelper.GetPeriods(reply, out message);
            Assert.Equal(new[] { "2015-01", "2016-01" }, periods.Select(p => p.fkssqq));

            string file = AppDomain.CurrentDomain.BaseDirectory + "tsjf_request.xml";
            CommonFun.CreateXMLFile(YangLaoTsjfHelper.CreateRequest(reply, periods), file);
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("20034", doc.SelectSingleNode("/ROOT/DJXH").InnerText);
            // Each period keeps the record id and amount it came with, joined here as id|amount.
            Assert.Equal(new[] { "H1|1200", "H2|1500" }, doc.SelectNodes("/ROOT/PZXXLIST").Cast<XmlNode>().Select(n => n["cxjmhdid"].InnerText + "|" + n["yjfe"].InnerText));

            // A reply code other than 00000 makes GetPeriods return null and pass TSJF_JK_MESS out
            // through message.
            reply.TSJF_JK_CODE = "10001";
            reply.TSJF_JK_MESS = "该人员无特殊缴费信息";
            Assert.Null(YangLaoTsjfHelper.GetPeriods(reply, out message));
            Assert.Equal("该人员无特殊缴费信息", message);
        }
    }
}
