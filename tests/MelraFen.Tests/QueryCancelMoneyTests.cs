/*
 * Runs the query, cancellation, payment and agreement flows the way the pages do, against the
 * one-shot loopback server from ExchangeTests. Each exchange registers its answer with Serve,
 * usually through Answer, before the code sends, because the listener takes exactly one request; a
 * test with two exchanges registers twice. Replies are built from the unpacked request, so echoed
 * values show data went through packing and back, and server.received exposes the last unpacked
 * request. Sheets load their template file into a Worksheet before data is filled or read.
 */
using System;
using System.Data;
using System.Linq;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.MoneyModel;
using MelraFen.Model.PeopleModel.CXJM.Response;
using MelraFen.Model.ProtocolModel;
using unvell.ReoGrid;
using Xunit;

namespace MelraFen.Tests
{
    /// <summary>
    /// 查询（QueryPage 按菜单Key选的 HTSBQuery 工作表）、作废（HTCancelMultSheet）、缴款（MoneyPage）、
    /// 协议书（ProtocolPage/ProtocolWindow）：按页面的做法组请求，经 UKey（替身）打包发到 127.0.0.1 上的服务器
    /// </summary>
    [Collection("db4o files")]
    public class QueryCancelMoneyTests
    {
        /// <summary>
        /// Constructing ExchangeTests runs its constructor, filling CommonParam with the key's
        /// certificates and user values that sheets and HttpHelper read.
        /// </summary>
        readonly ExchangeTests server = new ExchangeTests();

        static string Node(string xml, string name)
        {
            return ExchangeTests.Node(xml, name);
        }

        /// <summary>
        /// 服务器答一次：应答 XML 由拆出的请求得出
        /// </summary>
        void Answer(Func<string, string> answer)
        {
            // Signing with ServerCert makes the reply pass the client's verification.
            server.Serve(post => server.Reply(post, answer, ExchangeTests.ServerCert));
        }

        /// <summary>
        /// Each case gives the sheet type, the serviceId it must send, the reply's root element,
        /// the row element name (null where rows are bare ROW elements) and the first field each
        /// row carries.
        /// </summary>
        [Theory]
        [InlineData(typeof(HTSBQueryCXJMSheet), "QUERY_CXJMSBMX", "QUERY_CXJMSBMX_Respnose_V1_0", "CXJM_ROW", "NSRSBH")]   // cx-cx
        [InlineData(typeof(HTSBQueryXNHHZSheet), "QUERY_XNHHZSBXX", "ROOT", null, "JFRSBH")]                            // xn-cx 汇总申报
        [InlineData(typeof(HTSBQueryXNHMXSheet), "QUERY_XNHMXSBXX", "ROOT", null, "JFRSBH")]                            // xn-cx 明细申报
        [InlineData(typeof(HTSBQueryLHJYSheet), "QUERY_LHJYSBMX", "QUERY_LHJYSBMX_Respnose_V1_0", "SBMX_ROW", "JFRSBH")] // lh-cx 灵活就业人员
        [InlineData(typeof(HTSBQueryLHJYJSSheet), "QUERY_LHJYJFJSXX", "QUERY_LHJYJFJSXX_Respnose_V1_0", "JFJS_ROW", "JFRSBH")] // lh-cx 缴费基数
        public void QueryReplyIsFilledIntoItsTemplate(Type sheetType, string service, string root, string row, string first)
        {
            // 同 HTSBQuery*Page.Init 与 QueryPage 查询：载入模板，请求，读回复，填表
            var sht = (HTSBQuerySheet)Activator.CreateInstance(sheetType);
            var ws = new Worksheet();
            ws.Load(sht.GetFileName());
            sht.Load(ws);
            var query = new SBQueryModel { Nsrsbh = "91120101MA05T2XX1K", SBDJXH = "10012010000000001", NDQ = "2024", NDZ = "2024", SSSQQ = "2024-01-01", SSSQZ = "2024-12-31" };
            string post = null;
            // With a row name, both records are wrapped in a single outer ROW element; without
            // one, each record is its own ROW under the root. The raw post is kept because
            // serviceId is in the outer request, not in the unpacked XML.
            server.Serve(p => { post = p; return server.Reply(p, req => "<" + root + ">" + (row != null ? "<ROW>" : "")
                + string.Concat(new[] { "1", "2" }.Select(i => "<" + (row ?? "ROW") + "><" + first + ">P" + i + "</" + first + "></" + (row ?? "ROW") + ">"))
                + (row != null ? "</ROW>" : "") + "</" + root + ">", ExchangeTests.ServerCert); });
            // QueryDataFromWeb packages and sends by itself, so the CA is opened first.
            HttpCommon.StartCA();

            UpLoadFiles upload = sht.QueryDataFromWeb(query);

            Assert.True(upload.Result, upload.Error);
            Assert.Equal(service, Node(post, "serviceId"));
            // ReadData turns the reply into the sheet's model and SetDataToSheet writes it; two
            // records fill rows 3 and 4 and leave five rows.
            sht.SetDataToSheet(ws, sht.ReadData(query, upload.ResponseStr));
            Assert.Equal(5, ws.Rows);
            // Column 0 holds a running number from 1, column 1 the first field of each record.
            Assert.Equal(new object[] { 1, "P1", 2, "P2" }, new[] { ws[3, 0], ws[3, 1], ws[4, 0], ws[4, 1] });
            Assert.NotNull(ws.GetCell(4, 0).Tag);
        }

        [Fact]
        public void LinkedResidentsQueryAsksForTheVirtualAccountsResidents()
        {
            // 同 HTSBQueryXNMGLSheet：按虚拟户登记序号查其下关联参保的城乡居民
            string post = null;
            // An empty root is enough because only the request is checked.
            server.Serve(p => { post = p; return server.Reply(p, req => "<ROOT/>", ExchangeTests.ServerCert); });
            HttpCommon.StartCA();

            UpLoadFiles upload = new HTSBQueryXNMGLSheet().QueryDataFromWeb(new SBQueryModel { SBDJXH = "10012010000000001", ZGSWSKFJ_DM = "11201030000" });

            Assert.True(upload.Result, upload.Error);
            Assert.Equal("QUERY_XNPLCXJM_DJXX", Node(post, "serviceId"));
            // The query's SBDJXH is sent under the DJXH element.
            Assert.Equal("10012010000000001", Node(server.received, "DJXH"));
        }

        [Fact]
        public void CancelListIsFilledAndItsCancellationSent()
        {
            // ZH_QX is a |-separated right list; LH_SBQX is the right cancellation needs, as the
            // no-right test shows by leaving it out.
            CommonParam.UserInfo.ZH_QX = "LH_JYSB|LH_SBQX";
            // 同 HTCancelPage.Init（灵活就业 申报作废，Tag lh-qx）与 CancelPage 查询
            var sht = new HTCancelMultSheet { Tag = "lh-qx" };
            var ws = new Worksheet();
            ws.Load(sht.GetFileName());
            sht.Load(ws);
            var query = new QueryModel { Nsrsbh = "120103199001011234", StartTime = new DateTime(2024, 1, 1), EndTime = new DateTime(2024, 12, 31) };
            // Each record echoes NSRSBH and SKSSQQ from the request; the two differ in YZPZXH and
            // DJXH, Y1/D1 and Y2/D2.
            Answer(req => "<ROOT>" + string.Concat(new[] { "1", "2" }.Select(i => "<SBCXLIST><YZPZXH>Y" + i + "</YZPZXH><NSRSBH>" + Node(req, "NSRSBH")
                + "</NSRSBH><SKSSQQ>" + Node(req, "SKSSQQ") + "</SKSSQQ><SKSSQZ>2024-12-31</SKSSQZ><BBLX_DM>SB_01</BBLX_DM><BBLX_MC>正常申报</BBLX_MC>"
                + "<YBTSE>300</YBTSE><SBRQ>2024-03-01</SBRQ><DJXH>D" + i + "</DJXH><SJJG>11201030000</SJJG></SBCXLIST>")) + "</ROOT>");
            HttpCommon.StartCA();
            UpLoadFiles upload = sht.GetDataFromWeb(query);
            Assert.True(upload.Result, upload.Error);
            sht.SetDataToSheet(ws, sht.ReadData(query, upload.ResponseStr));
            // Rows 3 and 4 hold the records, column 2 shows the echoed period start in the sheet's
            // format, and row 5 is the reason row after them.
            Assert.Equal(new object[] { "Y1", "2024年01月01日", "Y2", "申请作废理由" }, new[] { ws[3, 0], ws[3, 2], ws[4, 0], ws[5, 0] });

            // 点理由栏（HTCancelPage.CurrentWorksheet_CellMouseUp），TextCellWindow 的理由写进该行第 2 列
            sht.SetEndAddRow(ws);
            // The row comes from the added-row range as the page computes it; with two records
            // loaded it must land on row 5, the reason row.
            ws.SetCellData(4 + (sht.EndAddRow - sht.StartAddRow - 1), 1, "重复申报");
            Assert.Equal("重复申报", ws[5, 1]);

            // 同 CancelPage 取消申报：GetReportData 后 UpLoad
            UpLoadFiles cancel = sht.GetReportData(ws, UpLoadFactory.CreateSBCX_02Model());
            // Result must be true before sending; when false, Error carries the reason, as the
            // next test shows.
            Assert.True(cancel.Result, cancel.Error);
            Answer(req => "<ROOT><RESULT>true</RESULT></ROOT>");
            sht.UpLoad(cancel);
            var sent = CommonFun.GetModelFromXML<SBCX_02_Request_V1_0>(server.received);
            // Each sent record keeps YZPZXH, DJXH and BBLX_DM from the list and carries the period
            // dates as eight digits with the dashes removed.
            Assert.Equal(new[] { "Y1|D1|20240101|20241231|SB_01", "Y2|D2|20240101|20241231|SB_01" },
                sent.SBCXLIST.Select(i => string.Join("|", i.YZPZXH, i.DJXH, i.SKSSQQ, i.SKSSQZ, i.BBLX_DM)));
        }

        [Fact]
        public void CancelWithoutTheRightIsNotSent()
        {
            // Without LH_SBQX the sheet refuses before anything is packaged.
            CommonParam.UserInfo.ZH_QX = "LH_JYSB";
            var sht = new HTCancelMultSheet { Tag = "lh-qx" };
            var ws = new Worksheet();
            ws.Load(sht.GetFileName());
            sht.Load(ws);
            sht.SetDataToSheet(ws, new SBCX_01_Response_V1_0 { SBCXLIST = new[] { new SBCX_01_SBCXLIST { YZPZXH = "Y1", SKSSQQ = "2024-01-01", SKSSQZ = "2024-12-31" } } });

            UpLoadFiles cancel = sht.GetReportData(ws, UpLoadFactory.CreateSBCX_02Model());

            Assert.False(cancel.Result);
            Assert.Equal("缺少灵活就业人员-申报取消权限，请联系管理员添加权限", cancel.Error);
            // A null PostData means nothing was prepared for sending.
            Assert.Null(cancel.PostData);
        }

        /// <summary>
        /// 同 HTCancelPage.Init 与 CancelPage 查询：作废单载入一条申报记录
        /// </summary>
        HTCancelMultSheet OneRecord(Worksheet ws)
        {
            // Grants the cancellation right and fills one record straight into the sheet with no
            // server exchange; the CA is opened so callers can package and send at once.
            CommonParam.UserInfo.ZH_QX = "LH_JYSB|LH_SBQX";
            var sht = new HTCancelMultSheet { Tag = "lh-qx" };
            ws.Load(sht.GetFileName());
            sht.Load(ws);
            sht.SetDataToSheet(ws, new SBCX_01_Response_V1_0 { SBCXLIST = new[] { new SBCX_01_SBCXLIST { YZPZXH = "Y1", DJXH = "D1", SKSSQQ = "2024-01-01", SKSSQZ = "2024-12-31", BBLX_DM = "SB_01" } } });
            HttpCommon.StartCA();
            return sht;
        }

        [Fact]
        public void DeletedRecordIsNotSentForCancellation()
        {
            var ws = new Worksheet();
            HTCancelMultSheet sht = OneRecord(ws);

            // 同 CancelPage 删除：选中这一行删去（只剩一行时清空）
            ws.SelectionRange = new RangePosition(new CellPosition(3, 0), new CellPosition(3, 0));
            sht.DeleteRow(ws);

            // After the delete no dynamic value carries SBCXLIST, and the sent request must not
            // contain the record's DJXH.
            Assert.DoesNotContain(sht.GetDynamicValues(ws), v => v.ContainsKey("SBCXLIST"));
            UpLoadFiles cancel = sht.GetReportData(ws, UpLoadFactory.CreateSBCX_02Model());
            Answer(req => "<ROOT><RESULT>true</RESULT></ROOT>");
            sht.UpLoad(cancel);
            Assert.DoesNotContain("D1", server.received);
        }

        [Fact]
        public void CancelRefusedByTheServerIsNotReportedAsDone()
        {
            var ws = new Worksheet();
            HTCancelMultSheet sht = OneRecord(ws);
            UpLoadFiles cancel = sht.GetReportData(ws, UpLoadFactory.CreateSBCX_02Model());
            Assert.True(cancel.Result, cancel.Error);
            // Status 200 but returnCode 99 and no content: UpLoad must report returnMessage as the
            // error instead of treating the transport success as done.
            server.Serve(post => Tuple.Create(200, "<tiripPackage><returnState><returnCode>99</returnCode><returnMessage>不予作废</returnMessage></returnState></tiripPackage>"));

            sht.UpLoad(cancel);

            Assert.False(cancel.Result);
            Assert.Equal("不予作废", cancel.Error);
        }

        [Fact]
        public void PaymentListIsPaidByAgreement()
        {
            // 同 MoneyPage 查询：输入的识别号送 SBF_JK_01，JKXXMX 行进列表
            UpLoadFiles list = UpLoadFactory.CreateSBF_JK_01Model();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", "91120101MA05T2XX1K"));
            Answer(req => "<ROOT><NSRSBH>" + Node(req, "NSRSBH") + "</NSRSBH><JKXXMX><YZPZXH>Z1</YZPZXH><QFJE>300.00</QFJE></JKXXMX><JKXXMX><YZPZXH>Z2</YZPZXH><QFJE>50.00</QFJE></JKXXMX></ROOT>");
            ExchangeTests.Send("用户登录接口", list, xmlTreeNode);
            // The two JKXXMX elements become two DataTable rows with YZPZXH and QFJE columns.
            DataTable dt = CommonFun.GetDTFromXml(list.ResponseStr, "JKXXMX");

            // 同 MoneyPage 缴款：列表每行一个 YZMX，写 XML、去根属性、导入模式打包
            var reqeust = new SBF_JK_02_Reqeust { NSRSBH = "91120101MA05T2XX1K" };
            // Amounts are copied as strings, so 300.00 keeps its two decimals when sent.
            reqeust.YZMX = dt.Rows.Cast<DataRow>().Select(dr => new YZMX { YZPZXH = dr["YZPZXH"].ToString(), QFJE = dr["QFJE"].ToString() }).ToArray();
            UpLoadFiles pay = UpLoadFactory.CreateSBF_JK_02Model();
            // The request file sits at the base directory plus the model's DirName and Filename;
            // SetReport without a tree sends this file, as the received content below confirms.
            string file = AppDomain.CurrentDomain.BaseDirectory + pay.DirName + pay.Filename;
            CommonFun.CreateXMLFile(reqeust, file);
            CommonFun.SetXmlFile(file);
            HttpCommon.SetReport(pay);
            Answer(req => "<ROOT><JKJGMX><YZPZXH>Z1</YZPZXH><JKJG>00</JKJG></JKJGMX></ROOT>");
            using (HttpHelper help = new HttpHelper("用户登录接口", pay))
            {
                help.GetFromServer();
            }

            Assert.True(pay.Result, pay.Error);
            // The unpacked request must start with the GBK XML declaration and have a ROOT element
            // without attributes.
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"GBK\"?>", server.received);
            Assert.Contains("<ROOT>", server.received);
            var sent = CommonFun.GetModelFromXML<SBF_JK_02_Reqeust>(server.received);
            Assert.Equal(new[] { "Z1:300.00", "Z2:50.00" }, sent.YZMX.Select(y => y.YZPZXH + ":" + y.QFJE));
            Assert.Equal("00", CommonFun.GetDTFromXml(pay.ResponseStr, "JKJGMX").Rows[0]["JKJG"]);
        }

        [Fact]
        public void BankVoucherReplyIsReadForPrintBankWindow()
        {
            // 同 MoneyPage 银行端打印凭证：SBF_JK_YHDJKPZ 的应答读成 PrintBankWindow 显示的对象
            UpLoadFiles item = UpLoadFactory.CreateSBF_JK_YHDJKPZModel();
            var xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", "91120101MA05T2XX1K"));
            // The reply echoes NSRSBH so the mapped voucher shows the identifier made the round
            // trip.
            Answer(req => "<ROOT><DYSJ>20240501093000</DYSJ><PZXXLIST><DZSPHM>332024050100001</DZSPHM><NSRSBH>" + Node(req, "NSRSBH")
                + "</NSRSBH><NSRMC>天津某单位</NSRMC><JKQX>20240531</JKQX><SJFE>350.5</SJFE></PZXXLIST></ROOT>");

            ExchangeTests.Send("获取银行端缴款凭证打印信息接口", item, xmlTreeNode);

            var response = CommonFun.GetModelFromXML<SBF_JK_YHDJKPZ_Response>(item.ResponseStr);
            Assert.Equal("20240501093000", response.DYSJ);
            PZXXLIST pz = Assert.Single(response.PZXXLIST);
            Assert.Equal(new[] { "332024050100001", "91120101MA05T2XX1K", "20240531", "350.5" }, new[] { pz.DZSPHM, pz.NSRSBH, pz.JKQX, pz.SJFE });
        }

        [Fact]
        public void AgreementFoundByTheRegistrationIsUpdated()
        {
            // 同 ProtocolPage 查询：登记信息的登记序号与主管税务机关送 SBF_SFXY_QUERY
            var djxx = CommonFun.GetModelFromXML<QUERY_CXJM_Response_V1_0>("<ROOT><SBDJ_SBF_CODE>00000</SBDJ_SBF_CODE><DJ_SBF><DJXH>10012010000000001</DJXH></DJ_SBF>"
                + "<CXJM_BZ>Y</CXJM_BZ><CXJM_RDXX><CBXX><ZGSWJG_DM>11201030000</ZGSWJG_DM></CBXX></CXJM_RDXX></ROOT>");
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SFXY_QUERYModel();
            XmlTreeNode xmlNode = new XmlTreeNode(@"ROOT");
            xmlNode.ChildrenNode.Add(new XmlTreeNode(@"DJXH", djxx.DJ_SBF.DJXH));
            xmlNode.ChildrenNode.Add(new XmlTreeNode(@"ZGSWJG_DM", djxx.CXJM_RDXX.CBXX[0].ZGSWJG_DM));
            // The server echoes DJXH and returns ZGSWJG_DM as SKSSSWJG_DM, so the update request
            // can only carry these values if they passed through the query reply.
            Answer(req => "<ROOT><SFXYXXLIST><DJXH>" + Node(req, "DJXH") + "</DJXH><SFXYDJUUID>U1</SFXYDJUUID><SKSSSWJG_DM>" + Node(req, "ZGSWJG_DM")
                + "</SKSSSWJG_DM><SFXYH>X1</SFXYH><SFXYZT_DM>02</SFXYZT_DM><PKBZ>Y</PKBZ></SFXYXXLIST></ROOT>");
            ExchangeTests.Send("查询三方协议", upload, xmlNode);
            SFXYXXLIST item = Assert.Single(CommonFun.GetModelFromXML<SBF_SFXY_QUERY_Response>(upload.ResponseStr).AgreementList);

            // 同 ProtocolWindow 修改（行的协议、登记序号与身份证号码）：GetResuest 加 CZLX UPDATE
            var request = new SBF_SFXY_SERVICE_Request { SFXYDJUUID = item.SFXYDJUUID, SFXYZT_DM = item.SFXYZT_DM, SKSSSWJG_DM = item.SKSSSWJG_DM, XGR_DM = CommonParam.UserInfo.ID,
                DJXH = item.DJXH, NSRSBH = "120103199001011234", SFXYH = item.SFXYH, PKBZ = "N", CZLX = "UPDATE" };
            UpLoadFiles service = UpLoadFactory.CreateSBF_SFXY_SERVICEModel();
            Answer(req => "<ROOT><SFXYDJUUID>" + Node(req, "SFXYDJUUID") + "</SFXYDJUUID><RECODE>00</RECODE></ROOT>");
            // Written to the model's file path before SetReport, which sends that file as in the
            // payment flow.
            CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + service.DirName + service.Filename);
            HttpCommon.SetReport(service);
            using (HttpHelper httphelper = new HttpHelper("更新三方协议", service))
            {
                httphelper.GetFromServer();
            }

            Assert.True(service.Result, service.Error);
            // Each named element of the unpacked update request is matched against the value it
            // should have come from.
            Assert.Equal(new[] { "10012010000000001", "U1", "11201030000", "UPDATE" }, new[] { "DJXH", "SFXYDJUUID", "SKSSSWJG_DM", "CZLX" }.Select(n => Node(server.received, n)));
            Assert.Equal("00", CommonFun.GetModelFromXML<SBF_SFXY_SERVICE_Response>(service.ResponseStr).RECODE);
        }
    }
}
