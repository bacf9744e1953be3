/*
 * Runs the virtual-account, zero-declaration and bank-payment flows without their pages. Requests
 * are built from XmlTreeNode trees or model files, packed through HttpCommon, and the request XML
 * is read back out of the zip that packing leaves next to the upload file. Declare chains the
 * registration sheet, an Excel import that writes errors back per row, and the detail sheet into
 * one declaration. Its two overloads return either the written declaration file or the upload
 * result.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.CancelModel;
using MelraFen.Model.DeclareModel;
using MelraFen.Model.MoneyModel;
using MelraFen.Model.PeopleModel;
using MelraFen.Model.VirtualModel;
using unvell.ReoGrid;
using Xunit;

namespace MelraFen.Tests
{
    /// <summary>
    /// 虚拟户、零申报、银行端缴费各页面走的非界面代码：工作表、UpLoadFactory、HttpCommon、模型、ExcelHelper
    /// </summary>
    [Collection("db4o files")]
    public class VirtualTests
    {
        /// <summary>
        /// One taxpayer ID is shared by every request and by the declaration file name.
        /// </summary>
        const string Nsrsbh = "91120103MA06VIRT01";
        /// <summary>
        /// Relative paths are joined onto this by plain concatenation, relying on BaseDirectory
        /// ending in a directory separator.
        /// </summary>
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

        static XmlTreeNode Root(params string[] pairs)
        {
            XmlTreeNode root = new XmlTreeNode("ROOT");
            // Arguments alternate name and value. An odd count throws at pairs[i + 1].
            for (int i = 0; i < pairs.Length; i += 2)
            {
                root.ChildrenNode.Add(new XmlTreeNode(pairs[i], pairs[i + 1]));
            }
            return root;
        }

        /// <summary>
        /// 页面的发送前半：经 UKey 替身打包，返回包里的请求 XML
        /// </summary>
        static XmlDocument Sent(UpLoadFiles upload, XmlTreeNode tree)
        {
            // The CA is started before every packing. SetReport then writes the request from the
            // tree and packs it.
            HttpCommon.StartCA();
            HttpCommon.SetReport(upload, tree);
            return Zipped(upload);
        }

        static XmlDocument Zipped(UpLoadFiles upload)
        {
            Assert.True(upload.Result, upload.Error);
            // The posted data must carry the upload's own ServiceId.
            Assert.Contains("<serviceId>" + upload.ServiceId + "</serviceId>", upload.PostData);
            // The zip sits beside the request file, with the same name but a .zip extension, and
            // its first entry is the request XML.
            using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(Base + upload.DirName + upload.Filename.Replace(".xml", ".zip")))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(zip.GetInputStream(zip[0]));
                return doc;
            }
        }

        static string Text(XmlDocument doc, string name)
        {
            // Returns the first element with that tag. An absent tag leaves the indexer null and
            // throws.
            return doc.GetElementsByTagName(name)[0].InnerText;
        }

        /// <summary>
        /// 查询社保费登记及认定（虚拟户）的回复
        /// </summary>
        static string Registration()
        {
            // DJ_SBF supplies the DJXH that becomes query.Djxh and the ZGSWKS_DM expected in the
            // zero declaration. The single CBXX's SBBM is shown in C6.
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ROOT><SBDJ_SBF_CODE>00000</SBDJ_SBF_CODE><XNH_BZ>Y</XNH_BZ>"
                + "<DJ_SBF><NSRSBH>" + Nsrsbh + "</NSRSBH><DJXH>10012000000000001</DJXH><ZGSWSKFJ_DM>11201030100</ZGSWSKFJ_DM></DJ_SBF>"
                + "<XNH_RDXX><DJXH>20012000000000001</DJXH><ZGSWJG_DM>11201030000</ZGSWJG_DM><ZGSWJG_MC>河西区税务局</ZGSWJG_MC>"
                + "<CBXX><CBRYXZ>6</CBRYXZ><SBJBJG_MC>河西区社会保险经办机构</SBJBJG_MC><SBBM>SB001</SBBM>"
                + "<CBXZ><ZSXM_DM>10212</ZSXM_DM><ZSXM_MC>城乡居民基本医疗保险</ZSXM_MC><ZSZM_MC>一般人员</ZSZM_MC><SQCZ_DM>1201030001</SQCZ_DM><TCQ_BM>120000</TCQ_BM></CBXZ></CBXX></XNH_RDXX></ROOT>";
        }

        /// <summary>
        /// 通过虚拟户登记序号获取关联城乡居民的回复：登记的人，及未登记者的错误明细
        /// </summary>
        static QUERY_XNPLCXJM_DJXX_Respnose_V1_0 Linked(string[] ids, string badId)
        {
            // Resident i gets DJXH "3001"+i, RYBH "RY"+i and SBHM "SH"+i. For example, the second
            // good row is asserted to carry RY1 and SH1.
            string djxx = string.Concat(ids.Select((id, i) => "<DJXX><DJXH>3001" + i + "</DJXH><XM>居民" + i + "</XM><SFZJLX>201</SFZJLX><SFZJHM>" + id + "</SFZJHM><JFRSBH>" + id + "</JFRSBH>"
                + "<CXJM_CBXX><CBXX><RYBH>RY" + i + "</RYBH><SBJBJG_DM>11201030000</SBJBJG_DM><SQCZ_DM>1201030001</SQCZ_DM><SSXZQH_DM>120103</SSXZQH_DM><SBHM>SH" + i + "</SBHM>"
                + "<CXJM_CBXZ><CBXZ><ZSXM_DM>10212</ZSXM_DM><ZSPM_DM>102120001</ZSPM_DM><ZSZM_DM>1021200012120020</ZSZM_DM><ZSZM_MC>一般人员</ZSZM_MC><JDXZ_DM>120103001</JDXZ_DM><SQCZ_DM>1201030001</SQCZ_DM><TCQ_BM>120000</TCQ_BM></CBXZ></CXJM_CBXZ></CBXX></CXJM_CBXX></DJXX>"));
            // FWQSJ is today, so year-dependent values follow the current year. The CWMX row names
            // the one ID that is not linked.
            string xml = "<ROOT><FWQSJ>" + DateTime.Now.ToString("yyyyMMdd") + "</FWQSJ><JCSJ_SBF_MESS>成功</JCSJ_SBF_MESS><XNPL_DJXX>" + djxx + "</XNPL_DJXX>"
                + "<CWMX><ROW><SFZJHM>" + badId + "</SFZJHM><CWYY>未在该虚拟户下参保</CWYY></ROW></CWMX></ROOT>";
            return CommonFun.GetModelFromXML<QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(xml);
        }

        /// <summary>
        /// 批量申报与批量零申报：查询填登记信息表，导入的 Excel 按回复写回错误，好的行填明细申报表并生成申报 XML
        /// </summary>
        static XmlDocument Declare(string amount, string fileName)
        {
            UpLoadFiles upload = Declare(amount, true);
            Assert.True(upload.Result, upload.Error);
            XmlDocument doc = new XmlDocument();
            // The file name is built from the taxpayer ID and the current year and month as
            // yyyyMM.
            doc.Load(Base + upload.DirName + string.Format(fileName, Nsrsbh, DateTime.Now.ToString("yyyyMM")));
            return doc;
        }

        /// <summary>
        /// 同上，到明细申报表取申报数据为止；tagEveryRow 为假时第二个好行首列不带回复（Tag）
        /// </summary>
        static UpLoadFiles Declare(string amount, bool tagEveryRow)
        {
            // 查询：登记信息表
            HTVirtualSearchSheet search = new HTVirtualSearchSheet();
            Worksheet reg = new Worksheet();
            reg.Load(search.GetFileName());
            search.Load(reg);
            QueryModel query = new QueryModel { Nsrsbh = Nsrsbh };
            // Null means no cached registration, so the reply is read instead.
            Assert.Null(search.GetDataFromDB(query));
            search.SetDataToSheet(reg, search.ReadData(query, Registration()));
            Assert.Equal("缴费人识别号：" + Nsrsbh, reg.GetCell("A2").Data);
            Assert.Equal("SB001", reg.GetCell("C6").Data);
            Assert.Equal("10012000000000001", query.Djxh);

            // 导入：模板加缴费年度与三人，第三人不在该虚拟户下
            string[] ids = { "120103200001010011", "120103200002020022", "120103200003030033" };
            string xls = Path.Combine(Base, "导入" + amount + ".xls");
            string error = string.Empty;
            DataTable dt = NewTable();
            ExcelHelper.ExcelToCell(Base + "temp\\城乡居民虚拟户医疗社会保险费申报模板.xls", 10, 0, ref error, ref dt);
            // Row 1, column 1 of the template receives the payment year; the people rows are
            // appended after the template rows.
            dt.Rows[1][1] = DateTime.Now.Year.ToString();
            for (int i = 0; i < ids.Length; i++)
            {
                // The columns are sequence, name, ID type, ID number, category and amount, then
                // two empty ones; column 7 later gathers errors.
                dt.Rows.Add((i + 1).ToString(), "居民" + i, "居民身份证", ids[i], "一般人员", amount, "", "");
            }
            ExcelHelper.TableToExcel(dt, xls, false);
            DataTable ryxx = NewTable();
            ExcelHelper.ExcelToCell(xls, 10, 0, ref error, ref ryxx);
            // Only the first two IDs are linked. The third comes back in CWMX with its reason.
            QUERY_XNPLCXJM_DJXX_Respnose_V1_0 response = Linked(ids.Take(2).ToArray(), ids[2]);
            foreach (MelraFen.Model.VirtualModel.ROW row in response.CWMX.ROW)
            {
                // The first three rows are template rows, and people are matched to errors on
                // column 3, the ID number.
                foreach (DataRow dr in ryxx.Rows.Cast<DataRow>().Skip(3).Where(r => r[3].ToString() == row.SFZJHM))
                {
                    // The reason and a semicolon are appended, so several errors for one person
                    // would accumulate in one cell.
                    dr[7] += row.CWYY + ";";
                }
            }
            ExcelHelper.TableToExcel(ryxx, xls, false);
            DataTable back = NewTable();
            ExcelHelper.ExcelToCell(xls, 10, 0, ref error, ref back);
            // After the round trip through the file, only the third person carries an error.
            Assert.Equal(new[] { "", "", "未在该虚拟户下参保;" }, back.Rows.Cast<DataRow>().Skip(3).Select(r => r[7].ToString()));

            // 申报：好的两行进明细申报表，首列 Tag 为回复
            HTDetailMultSheet detail = new HTDetailMultSheet();
            Worksheet ws = new Worksheet();
            ws.Load(detail.GetFileName());
            detail.Load(ws);
            ws.Load(detail.GetFileName());
            // The payment year comes from the imported row 1, column 1.
            ws[1, 1] = back.Rows[1][1];
            for (int i = 3; i < 5; i++)
            {
                // A row is added when the sheet is too short to hold row i.
                if (i >= ws.Rows)
                {
                    detail.AddRow(ws, i - 4);
                }
                for (int y = 0; y < ws.ColumnCount; y++)
                {
                    // Rows 3 and 4 of the imported table are the two linked residents, copied
                    // column for column.
                    ws[i, y] = back.Rows[i][y];
                }
                // With tagEveryRow false, row 4 keeps no reply in its first cell. This is the case
                // DeclarationStopsAtARowWithoutItsReply expects to stop.
                if (tagEveryRow || i == 3)
                {
                    ws.GetCell(i, 0).Tag = response;
                }
            }
            UpLoadFiles upload = new UpLoadFiles { Nsrsbh = Nsrsbh, Djxh = query.Djxh };
            // The upload gets its declaration settings before GetReportData writes the declaration
            // file that the other overload loads.
            UpLoadFactory.SetSBF_SCJYModel(upload);
            return detail.GetReportData(ws, upload);
        }

        static DataTable NewTable()
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < 10; i++)
            {
                dt.Columns.Add("c" + i);
            }
            return dt;
        }

        [Fact]
        public void BatchDeclarationWritesTheLinkedResidents()
        {
            XmlDocument doc = Declare("350", "SBFXNH_{0}_{1}.xml");
            Assert.Equal("11201030000", Text(doc, "zgswjgDm"));
            XmlNodeList rows = doc.GetElementsByTagName("sbfJfsbbmxDTO");
            // Only the two linked residents are declared; the person with an import error is left
            // out.
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "120103200001010011", "120103200002020022" }, rows.Cast<XmlNode>().Select(n => n["sfzjhm"].InnerText));
            Assert.Equal("RY1", rows[1]["cxjmsbbm"].InnerText);
            Assert.Equal("350", rows[0]["yjfe"].InnerText);
            Assert.Equal(DateTime.Now.Year.ToString(), rows[0]["jfnd"].InnerText);
        }

        [Fact]
        public void BatchZeroDeclarationWritesTheWholeYear()
        {
            // An amount of "0" produces the zero-declaration file, whose detail elements use
            // upper-case names.
            XmlDocument doc = Declare("0", "SBFXNHLSB_{0}_{1}.xml");
            XmlNodeList rows = doc.GetElementsByTagName("sbfJfsbbmxDTO");
            Assert.Equal(2, rows.Count);
            Assert.Equal("120103200002020022", rows[1]["SFZJHM"].InnerText);
            Assert.Equal("SH1", rows[1]["SBHM"].InnerText);
            // The zero declaration covers the whole current year, from 0101 to 1231.
            Assert.Equal(DateTime.Now.Year + "0101", rows[0]["SSSQ_Q"].InnerText);
            Assert.Equal(DateTime.Now.Year + "1231", rows[0]["SSSQ_Z"].InnerText);
            Assert.Equal("11201030100", rows[0]["ZGSWKS_DM"].InnerText);
        }

        [Fact]
        public void DeclarationStopsAtARowWithoutItsReply()
        {
            // 首列 Tag 为空的数据行使申报停下并给出提示，不丢下该行
            UpLoadFiles upload = Declare("350", false);
            // The declaration stops with a message instead of sending only the tagged row.
            Assert.False(upload.Result);
            Assert.Equal("信息获取出现问题，请重新获取信息", upload.Error);
        }

        [Fact]
        public void RegistrationWithoutDJ_SBFListsEveryEntryInOrder()
        {
            // 回复标 Y 而无 DJ_SBF，且有两个 CBXX：照样存下并填表，第二个 CBXX 接在第一个之后
            HTVirtualSearchSheet search = new HTVirtualSearchSheet();
            Worksheet reg = new Worksheet();
            reg.Load(search.GetFileName());
            search.Load(reg);
            QueryModel query = new QueryModel { Nsrsbh = Nsrsbh };
            Assert.Null(search.GetDataFromDB(query));
            string reply = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ROOT><SBDJ_SBF_CODE>00000</SBDJ_SBF_CODE><XNH_BZ>Y</XNH_BZ>"
                + "<XNH_RDXX><DJXH>20012000000000001</DJXH><ZGSWJG_DM>11201030000</ZGSWJG_DM>"
                + "<CBXX><CBRYXZ>6</CBRYXZ><SBBM>SB001</SBBM><CBXZ><ZSXM_DM>10212</ZSXM_DM></CBXZ></CBXX>"
                + "<CBXX><CBRYXZ>6</CBRYXZ><SBBM>SB002</SBBM><CBXZ><ZSXM_DM>10212</ZSXM_DM></CBXZ></CBXX></XNH_RDXX></ROOT>";
            search.SetDataToSheet(reg, search.ReadData(query, reply));
            // Without DJ_SBF the query gets no Djxh, yet the entries are still shown.
            Assert.Null(query.Djxh);
            Assert.Equal(new object[] { "SB001", "SB002" }, new[] { reg.GetCell("C6").Data, reg.GetCell("C7").Data });
            // Column 0 numbers the entries 1 and 2, in reply order.
            Assert.Equal(new object[] { 1, 2 }, new[] { reg[5, 0], reg[6, 0] });
        }

        [Fact]
        public void ZeroDeclarationReturnSendsThePeopleToRemove()
        {
            UpLoadFiles upload = UpLoadFactory.CreateSBF_LDH_RETURN();
            upload.Nsrsbh = Nsrsbh;
            QUERY_LDH_LSB_RETURN_Request request = new QUERY_LDH_LSB_RETURN_Request { XNHDJXH = "20012000000000001", JFND = "2024", ZSXM_DM = "10212" };
            request.DELRYXX = new[] { new MelraFen.Model.CancelModel.ROW { RYMC = "居民0", SFZJLX_DM = "201", SFZJHM = "120103200001010011" } };
            // Created first so CreateXMLFile has a folder to write into; CreateDirectory does
            // nothing when the folder already exists.
            Directory.CreateDirectory(Base + upload.DirName);
            CommonFun.CreateXMLFile(request, Base + upload.DirName + upload.Filename);
            CommonFun.SetXmlFile(Base + upload.DirName + upload.Filename);
            HttpCommon.StartCA();
            HttpCommon.SetReport(upload);
            // The XPath takes the first ROW under DELRYXX in the packed request.
            XmlNode row = Zipped(upload).SelectSingleNode("/ROOT/DELRYXX/ROW");
            Assert.Equal("201", row["SFZJLX_DM"].InnerText);
            Assert.Equal("120103200001010011", row["SFZJHM"].InnerText);
            Assert.Equal("居民0", row["RYMC"].InnerText);
        }

        [Fact]
        public void StaffPaymentQueryPagesTheDetail()
        {
            // PrintRecordCXXNPage：汇总 QUERY_XNHHZSBXX，明细 QUERY_XNHMXSBXX_FY 按批次
            XmlDocument sum = Sent(UpLoadFactory.CreateQUERY_XNHHZSBXXModel(), Root("NSRSBH", Nsrsbh, "NDQ", "2023", "NDZ", "2024", "ZSXM_DM", "10212"));
            Assert.Equal("2023", Text(sum, "NDQ"));
            XmlDocument mx = Sent(UpLoadFactory.CreateQUERY_XNHMXSBXXModelFY(), Root("NSRSBH", Nsrsbh, "RYBH", "", "XM", "", "YZPZXH", "Y01", "ZSXM_DM", "10212", "NDQ", "2024", "NDZ", "2024", "PC_XH", "2"));
            Assert.Equal("2", Text(mx, "PC_XH"));
            // Reading "ROW" ignores the paging fields TOTAL, PC_NUMBER and PC_XH and keeps only
            // the records.
            DataTable dt = CommonFun.GetDTFromXml("<ROOT><TOTAL>12</TOTAL><PC_NUMBER>10</PC_NUMBER><PC_XH>2</PC_XH><ROW><RYBH>RY1</RYBH><XM>居民1</XM></ROW><ROW><RYBH>RY2</RYBH><XM>居民2</XM></ROW></ROOT>", "ROW");
            Assert.Equal(new[] { "RY1", "RY2" }, dt.Rows.Cast<DataRow>().Select(r => r["RYBH"].ToString()));
        }

        [Fact]
        public void PaymentResultQueryListsTheRows()
        {
            // QueryResultMoney：SBF_XNH_JFJG_QUERY
            XmlDocument req = Sent(UpLoadFactory.CreateSBF_XNH_JFJG_QUERY_Model(), Root("NSRSBH", Nsrsbh));
            Assert.Equal(Nsrsbh, Text(req, "NSRSBH"));
            DataTable dt = CommonFun.GetDTFromXml("<ROOT><ROW><YZPZXH>Y01</YZPZXH><JKJG>成功</JKJG></ROW></ROOT>", "ROW");
            Assert.Equal("成功", dt.Rows[0]["JKJG"]);
        }

        [Fact]
        public void DeclarationResultQueryKeepsTheTransactionNumber()
        {
            // XnhSbJgCxPage：SBF_XNH_SLJGCX 列出受理记录，TRANS_SEQ 交给 DeclareInfoWindow 查 SBF_XNH_SBJGCX
            XmlDocument req = Sent(UpLoadFactory.CreateSBF_XNH_SLJGCX(), Root("NSRSBH", Nsrsbh));
            Assert.Equal(Nsrsbh, Text(req, "NSRSBH"));
            DataTable dt = CommonFun.GetDTFromXml("<ROOT><ROW><TRANS_SEQ>T0001</TRANS_SEQ><SLRQ>20240501</SLRQ></ROW></ROOT>", "ROW");
            Assert.Equal("T0001", dt.Rows[0]["TRANS_SEQ"]);
            XmlDocument jg = Sent(UpLoadFactory.SBF_XNH_SBJGCXModel(), Root("NSRSBH", Nsrsbh, "TRANS_SEQ", "T0001"));
            Assert.Equal("T0001", Text(jg, "TRANS_SEQ"));
        }

        [Fact]
        public void ZeroDeclarationQueryReadsThePageAndTheResults()
        {
            // PrintLSBPage：QUERY_CXJM_LSB_FY 按 PC_XH 分页，SDBS_CXJM_LSB 处理结果
            XmlDocument req = Sent(UpLoadFactory.CreateQUERY_CXJM_LSB_FYModel(), Root("NSRSBH", Nsrsbh, "PC_XH", "3"));
            Assert.Equal("3", Text(req, "PC_XH"));
            // The outer ROW wraps the page and the inner ROW elements are its records.
            var page = CommonFun.GetModelFromXML<QUERY_CXJM_LSB_FY_Response>("<ROOT><TOTAL>25</TOTAL><PC_NUMBER>10</PC_NUMBER><PC_XH>3</PC_XH><ROW><ROW><YZPZXH>Y21</YZPZXH><SBBM>SB1</SBBM></ROW><ROW><YZPZXH>Y22</YZPZXH></ROW></ROW></ROOT>");
            Assert.Equal("25", page.TOTAL);
            Assert.Equal(new[] { "Y21", "Y22" }, page.ROW.Select(r => r.YZPZXH));
            Sent(UpLoadFactory.CreateSDBS_CXJM_LSBModel(), Root("NSRSBH", Nsrsbh));
            var result = CommonFun.GetModelFromXML<SDBS_CXJM_LSB_Respnose>("<ROOT><ROW><YZPZXH>Y21</YZPZXH><CLRQ>20240502</CLRQ><CLJG>处理成功</CLJG></ROW></ROOT>");
            Assert.Equal("处理成功", Assert.Single(result.ROW).CLJG);
        }

        [Fact]
        public void LdhZeroDeclarationResultIsOneRecord()
        {
            // LdhLSBPage：SDBS_CXJM_LDH_LSB 以虚拟户登记序号和缴费年度查询
            XmlDocument req = Sent(UpLoadFactory.CreateSDBS_CXJM_LDH_LSBModel(), Root("XNHDJXH", "20012000000000001", "JFND", "2024"));
            Assert.Equal("2024", Text(req, "JFND"));
            var result = CommonFun.GetModelFromXML<SDBS_CXJM_LDH_LSB_Respnose>("<ROOT><CLRQ>20240502</CLRQ><CLJG>已处理</CLJG></ROOT>");
            Assert.Equal("已处理", result.CLJG);
            Assert.Equal("20240502", result.CLRQ);
        }

        [Fact]
        public void LdhZeroDeclarationStatisticsArePaged()
        {
            // PrintLDHLSBPage（PrintLSBPage 的子类）：QUERY_CXJM_LDH_LSB_FY，回复与 QUERY_CXJM_LSB_FY 同形
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_CXJM_LDH_LSB_FYModel();
            Assert.Equal("1", Text(Sent(upload, Root("NSRSBH", Nsrsbh, "PC_XH", "1")), "PC_XH"));
            // The service id is checked on its own because the reply has the same shape as
            // QUERY_CXJM_LSB_FY.
            Assert.Equal("QUERY_CXJM_LDH_LSB_FY", upload.ServiceId);
            var page = CommonFun.GetModelFromXML<QUERY_CXJM_LSB_FY_Response>("<ROOT><TOTAL>1</TOTAL><PC_NUMBER>10</PC_NUMBER><PC_XH>1</PC_XH><ROW><ROW><ZSXM_DM>10212</ZSXM_DM></ROW></ROW></ROOT>");
            Assert.Equal("10212", Assert.Single(page.ROW).ZSXM_DM);
        }

        [Fact]
        public void BankVoucherListAndPrintReply()
        {
            // PrintRecordYHCXXNPage：SBF_JK_YHDJKPZ 列凭证，SBF_JK_YHDJKPZ_DY 取打印信息给 PrintBankWindow
            Sent(UpLoadFactory.CreateSBF_JK_YHDJKPZModel(), Root("NSRSBH", Nsrsbh));
            // The print request carries the chosen voucher's YZPZXH.
            XmlDocument dy = Sent(UpLoadFactory.CreateSBF_JK_YHDJKPZDyModel(), Root("NSRSBH", Nsrsbh, "YZPZXH", "Y01"));
            Assert.Equal("Y01", Text(dy, "YZPZXH"));
            var voucher = CommonFun.GetModelFromXML<SBF_JK_YHDJKPZ_Response>("<ROOT><DYSJ>20240502093000</DYSJ><PZXXLIST><NSRSBH>" + Nsrsbh + "</NSRSBH><YZPZXH>Y01</YZPZXH><SJFE>12.5</SJFE><SKSSQ_Q>20240101</SKSSQ_Q></PZXXLIST></ROOT>");
            Assert.Equal("20240502093000", voucher.DYSJ);
            PZXXLIST pz = Assert.Single(voucher.PZXXLIST);
            Assert.Equal("12.5", pz.SJFE);
            Assert.Equal("20240101", pz.SKSSQ_Q);
        }
    }
}
