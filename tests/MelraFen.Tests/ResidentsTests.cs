/*
 * Runs the resident declaration sheets in the order their pages use. Each test loads a template,
 * checks that no cached registration exists, reads a canned registration reply, and fills the
 * sheet. It then writes a chosen grade into a row and builds the payable-voucher request with
 * GetReportData. Reply produces the registration XML with the fields that steer the rules, and
 * Fill and PickGrade stand for the page and grade window. Voucher checks the header fields every
 * voucher shares.
 */
using System;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel;
using MelraFen.Model.PersonalModel;
using unvell.ReoGrid;
using unvell.ReoGrid.CellTypes;
using Xunit;

// 工作表取档次时经 HttpHelper 连 CommonParam.InterfaceAddress，而别的测试类在并行中把它指向自己的 127.0.0.1 服务器；CommonParam 全是静态的，测试类之间不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelraFen.Tests
{
    /// <summary>
    /// 城乡居民个人申报：CommonPage 按菜单Key选的工作表（医疗 HTPersonalYiLMultSheet、滨海新区医疗 HTPersonalBHYiLSheet、
    /// 养老 HTPersonalMultSheet、滨海新区养老 HTPersonalMultBHYLSheet）按页面的顺序走：删缓存、读登记回复、填表、选档次、生成应缴费款凭证请求
    /// </summary>
    [Collection("db4o files")]
    public class ResidentsTests
    {
        /// <summary>
        /// The operator identity is static and set once for the class. It appears in cell E9 and as
        /// the voucher's JBR.
        /// </summary>
        static ResidentsTests()
        {
            CommonParam.UserInfo.ID = "12030000001";
            CommonParam.UserInfo.XM = "经办甲";
            CommonParam.UserInfo.ZGSWJG_MC = "国家税务总局天津市河西区税务局";
        }

        /// <summary>
        /// 服务器返回的登记及认定信息（一人一个险种）
        /// </summary>
        static string Reply(string sfzjhm, string zsxm, string zszm, string cbrytslb, string fwqsj, string m60bz)
        {
            // Builds one person with one CBXX holding one CBXZ. ZSPM_DM is zsxm + "01", DJXH is
            // "1" + the ID number, and FWQSJ and M60BZ come from the arguments. These two fields
            // decide the payment year and the age refusal.
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ROOT><SBDJ_SBF_CODE>00000</SBDJ_SBF_CODE><SBDJ_SBF_MESS>成功</SBDJ_SBF_MESS>"
                + "<DJ_ZRR><XM>张三</XM><NSRSBH>null</NSRSBH><SFZJLX_DM>201</SFZJLX_DM><SFZJHM>" + sfzjhm + "</SFZJHM></DJ_ZRR>"
                + "<DJ_SBF><NSRSBH>null</NSRSBH><DJXH>1" + sfzjhm + "</DJXH><SBJKYH>国家金库天津市分库</SBJKYH></DJ_SBF><CXJM_BZ>Y</CXJM_BZ>"
                + "<CXJM_RDXX><CBXX><SBJBJG_DM>11201030000</SBJBJG_DM><SBJBJG_MC>河西区社会保险经办机构</SBJBJG_MC><ZGSWJG_DM>11201030000</ZGSWJG_DM><ZGSWJG_MC>河西区税务局</ZGSWJG_MC>"
                + "<ZGSWKS_DM>11201030100</ZGSWKS_DM><RYBH>R0001</RYBH><SBHM>S0001</SBHM><SSXZQH_DM>120103</SSXZQH_DM><SQCZ_DM>1201030001</SQCZ_DM><SQCZ_MC>友谊路社区</SQCZ_MC>"
                + "<CBXZ><ZSXM_DM>" + zsxm + "</ZSXM_DM><ZSXM_MC>城乡居民保险</ZSXM_MC><ZSPM_DM>" + zsxm + "01</ZSPM_DM><ZSPM_MC>个人缴费</ZSPM_MC><ZSZM_DM>" + zszm + "</ZSZM_DM><ZSZM_MC>一般人员</ZSZM_MC>"
                + "<CBRYXZ>2</CBRYXZ><CBRYTSLB_DM>" + cbrytslb + "</CBRYTSLB_DM><JDXZ_DM>120103001</JDXZ_DM><TCQ_BM>120000</TCQ_BM><KSJFYF>2024-01</KSJFYF><TZJFYF>9999-12</TZJFYF>"
                + "<FWQSJ>" + fwqsj + "</FWQSJ><XJRQ>20241220</XJRQ></CBXZ></CBXX></CXJM_RDXX>"
                + "<CXJM_CHECKS><CXJM_CHECK><ZSXM_DM>" + zsxm + "</ZSXM_DM><CHECK_MESS><M60BZ>" + m60bz + "</M60BZ></CHECK_MESS></CXJM_CHECK></CXJM_CHECKS></ROOT>";
        }

        /// <summary>
        /// 页面 Init 与查询：载入模板、删除本人缓存、读回复，通过后填表
        /// </summary>
        static Worksheet Fill(HTMultSheet sht, QueryModel query, string reply)
        {
            var ws = new Worksheet();
            ws.Load(sht.GetFileName());
            sht.Load(ws);
            // A null result means no stored registration answers the query, so the sheet goes on
            // to read the reply.
            Assert.Null(sht.GetDataFromDB(query));
            object data = sht.ReadData(query, reply);
            // An empty Message means the reply passed the sheet's checks.
            // PensionReplyOfAPersonTurningSixtyIsRefused shows the non-empty case.
            Assert.Equal("", query.Message);
            sht.SetDataToSheet(ws, data);
            return ws;
        }

        /// <summary>
        /// 档次窗口选定后的写法：档次单元格显示应缴费额档次、Tag 存档次行，金额列写档次金额
        /// </summary>
        static void PickGrade(Worksheet ws, int row, string amount)
        {
            // Column 8 shows the grade and column 9 holds the amount. Both are later read by
            // GetReportData.
            ws[row, 8] = "二档";
            // The Tag keeps the whole grade row, so the amount can be taken from it as well as
            // from the cell.
            ws.GetCell(row, 8).Tag = new CXJM_DCXX_Row { YJFEDC = "二档", DCJE = amount };
            ws[row, 9] = amount;
        }

        static SBF_CXJM_YJFKPZBC_Request Voucher(UpLoadFiles upload, QueryModel query)
        {
            Assert.True(upload.Result, upload.Error);
            Assert.Equal("国家金库天津市分库", upload.SBJKYH);
            // GetReportData leaves the built request object in upload.Tag.
            var req = (SBF_CXJM_YJFKPZBC_Request)upload.Tag;
            Assert.Equal(query.Djxh, req.DJXH);
            Assert.Equal("张三", req.NSRMC);
            Assert.Equal("11201030000", req.SBJBJG_DM);
            Assert.Equal("经办甲", req.JBR);
            return req;
        }

        [Fact]
        public void PensionDeclarationBuildsTheVoucherOfTheFilledRow()
        {
            var sht = new HTPersonalMultSheet();
            var query = new QueryModel { Nsrsbh = "", Sfzjlx_dm = "201", Sfzjhm = "120103196603030011" };
            var ws = Fill(sht, query, Reply(query.Sfzjhm, "10210", "1021000002120001", "", "20240101", "N"));

            // Column 4's Tag holds the ZSXM_DM of the row's insurance item. Column 7 reads "本年"
            // because the server date, 20240101, is early in the year.
            Assert.Equal("10210", ws.GetCell(5, 4).Tag);
            Assert.Equal("本年", ws[5, 7]);
            Assert.Equal("缴费人名称：张三", ws.GetCell("G2").Data);
            Assert.Equal("经办甲", ws.GetCell("E9").Data);
            PickGrade(ws, 5, "300");
            // The total row's column 9 sums the grade amounts, so one row of 300 gives 300.0.
            Assert.Equal(300.0, Convert.ToDouble(ws[sht.EndAddRow, 9]));

            // 同 CommonPage 保存：取勾选的行，未勾选时不保存
            Assert.Empty(sht.traversalRow(ws));
            ((CheckBoxCell)ws.GetCell(5, 0).Body).IsChecked = true;
            var upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZBCModel();
            upload.Djxh = query.Djxh;
            // traversalRow returns the indices of ticked rows. The single index returned here is
            // what GetReportData builds the voucher from.
            var req = Voucher(sht.GetReportData(ws, upload, Assert.Single(sht.traversalRow(ws))), query);
            // For the pension voucher, FWQSJ 20240101 gives JFND 2024 and the period
            // 20240101–20241231, and XJRQ is copied from the reply's 20241220.
            Assert.Equal("170", req.XZLX_DM);
            Assert.Equal("2024", req.JFND);
            Assert.Equal("20240101", req.SSSQ_Q);
            Assert.Equal("20241231", req.SSSQ_Z);
            Assert.Equal("20241220", req.XJRQ);
            Assert.Equal("300", req.FEHJ);
            var pz = Assert.Single(req.PZXXLIST);
            Assert.Equal("10210", pz.ZSXM_DM);
            Assert.Equal("1021000002120001", pz.ZSZM_DM);
            Assert.Equal("300", pz.YJFE);
        }

        [Fact]
        public void BinhaiPensionDeclarationBuildsTheVoucherThroughItsOwnSheet()
        {
            var sht = new MelraFen.BaseSheet.HTPersonalMultBHYLSheet();
            var query = new QueryModel { Nsrsbh = "", Sfzjlx_dm = "201", Sfzjhm = "120116197005050055" };
            // 滨海新区养老只收征收子目为城乡养老保险的（CommonPage 的 RegistrationLoader 拦截其余）
            var ws = Fill(sht, query, Reply(query.Sfzjhm, "10210", "1021000002120001", "", "20250301", "N"));

            Assert.Equal("本年", ws[5, 7]);
            PickGrade(ws, 5, "600");

            var upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZBCModel();
            upload.Djxh = query.Djxh;
            // The Binhai sheet is given row index 0 directly. FWQSJ 20250301 makes the payment
            // year 2025.
            var req = Voucher(sht.GetReportData(ws, upload, 0), query);
            Assert.Equal("170", req.XZLX_DM);
            Assert.Equal("2025", req.JFND);
            Assert.Equal("600", req.FEHJ);
            Assert.Equal("1021000002120001", Assert.Single(req.PZXXLIST).ZSZM_DM);
        }

        [Fact]
        public void BinhaiPensionReplyWithoutChecksStillBuildsTheVoucher()
        {
            var sht = new MelraFen.BaseSheet.HTPersonalMultBHYLSheet();
            var query = new QueryModel { Nsrsbh = "", Sfzjlx_dm = "201", Sfzjhm = "120116197005050066" };
            // 回复里没有 CXJM_CHECKS：读取照收，凭证照样生成
            string reply = Reply(query.Sfzjhm, "10210", "1021000002120001", "", "20250301", "N");
            // The cut runs from "<CXJM_CHECKS>" up to, but not including, "</ROOT>", so the reply
            // stays well-formed.
            reply = reply.Remove(reply.IndexOf("<CXJM_CHECKS>"), reply.IndexOf("</ROOT>") - reply.IndexOf("<CXJM_CHECKS>"));
            var ws = Fill(sht, query, reply);
            PickGrade(ws, 5, "600");

            var upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZBCModel();
            upload.Djxh = query.Djxh;
            Assert.Equal("600", Voucher(sht.GetReportData(ws, upload, 0), query).FEHJ);
        }

        [Fact]
        public void MedicalDeclarationAfterAugustIsForTheNextYear()
        {
            var sht = new HTPersonalYiLMultSheet();
            var query = new QueryModel { Nsrsbh = "", Sfzjlx_dm = "201", Sfzjhm = "120103199001010022" };
            // 成年居民（一般人员）9月起登记：缴费年度为次年，限缴日期为次年年底
            var ws = Fill(sht, query, Reply(query.Sfzjhm, "10212", "1021200012120020", "102120000310", "20240915", "N"));

            // Column 7's Tag keeps the server year 2024 while its text shows "次年".
            Assert.Equal("2024", ws.GetCell(5, 7).Tag);
            Assert.Equal("次年", ws[5, 7]);
            PickGrade(ws, 5, "390");

            var upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZBCModel();
            upload.Djxh = query.Djxh;
            // The medical sheets take a further argument, query.YLXJRQ.
            var req = Voucher(sht.GetReportData(ws, upload, 0, query.YLXJRQ), query);
            // FWQSJ 20240915 falls after August, so JFND becomes 2025, the period is
            // 20250101–20251231, and XJRQ is 20251231 rather than the reply's 20241220.
            Assert.Equal("390", req.XZLX_DM);
            Assert.Equal("2025", req.JFND);
            Assert.Equal("20250101", req.SSSQ_Q);
            Assert.Equal("20251231", req.SSSQ_Z);
            Assert.Equal("20251231", req.XJRQ);
            Assert.Equal("390", req.FEHJ);
            Assert.Equal("10212", Assert.Single(req.PZXXLIST).ZSXM_DM);
        }

        [Fact]
        public void MedicalBackPaymentOfAContinuingHouseholdEndsAtItsStopMonth()
        {
            var sht = new HTPersonalBHYiLSheet();
            var query = new QueryModel { Nsrsbh = "", Sfzjlx_dm = "201", Sfzjhm = "120103198502020033" };
            // 接续户：缴费年度为本年，限缴日期取年底与停止缴费月份中较早的
            string reply = Reply(query.Sfzjhm, "10212", "1021200012120020", "102120000310", "20240301", "N")
                .Replace("<CBRYXZ>2</CBRYXZ>", "<CBRYXZ>5</CBRYXZ>").Replace("<TZJFYF>9999-12</TZJFYF>", "<TZJFYF>2024-08</TZJFYF>");
            // With CBRYXZ 5 and TZJFYF 2024-08, the year stays 2024. XJRQ becomes 20240801,
            // because the stop month is earlier than 20241231.
            var ws = Fill(sht, query, reply);

            Assert.Equal("本年", ws[5, 7]);
            PickGrade(ws, 5, "390");

            var upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZBCModel();
            upload.Djxh = query.Djxh;
            var req = Voucher(sht.GetReportData(ws, upload, 0, query.YLXJRQ), query);
            Assert.Equal("390", req.XZLX_DM);
            Assert.Equal("2024", req.JFND);
            Assert.Equal("20240801", req.XJRQ);
        }

        [Fact]
        public void BinhaiMedicalRowOfTheSecondRecordCarriesThatRecordsAgency()
        {
            var sht = new HTPersonalBHYiLSheet();
            var query = new QueryModel { Nsrsbh = "", Sfzjlx_dm = "201", Sfzjhm = "120103198502020055" };
            // 两条参保记录：第一条两个险种占第1、2行，第二条属另一经办机构，占第3行
            string reply = Reply(query.Sfzjhm, "10212", "1021200012120020", "102120000310", "20240301", "N").Replace("<CBRYXZ>2</CBRYXZ>", "<CBRYXZ>5</CBRYXZ>");
            // The length 7 is that of "</CBXX>", so the substring covers the whole element
            // including its closing tag.
            string cbxx = reply.Substring(reply.IndexOf("<CBXX>"), reply.IndexOf("</CBXX>") + 7 - reply.IndexOf("<CBXX>"));
            // The same cut for the first CBXZ inside that CBXX; "</CBXZ>" is also 7 characters.
            string cbxz = cbxx.Substring(cbxx.IndexOf("<CBXZ>"), cbxx.IndexOf("</CBXZ>") + 7 - cbxx.IndexOf("<CBXZ>"));
            // The first CBXX gets its CBXZ twice, filling rows 5 and 6. A copy of the original
            // CBXX with a different SBJBJG_DM follows and fills row 7.
            reply = reply.Replace(cbxx, cbxx.Replace(cbxz, cbxz + cbxz) + cbxx.Replace("<SBJBJG_DM>11201030000</SBJBJG_DM>", "<SBJBJG_DM>11201160000</SBJBJG_DM>"));
            var ws = Fill(sht, query, reply);

            Assert.Equal("本年", ws[7, 7]);
            PickGrade(ws, 7, "390");

            var upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZBCModel();
            upload.Djxh = query.Djxh;
            // Index 2 is the third data row, sheet row 7, so the voucher takes SBJBJG_DM from the
            // second record.
            sht.GetReportData(ws, upload, 2, query.YLXJRQ);
            Assert.True(upload.Result, upload.Error);
            Assert.Equal("11201160000", ((SBF_CXJM_YJFKPZBC_Request)upload.Tag).SBJBJG_DM);
        }

        [Fact]
        public void PensionReplyOfAPersonTurningSixtyIsRefused()
        {
            var sht = new HTPersonalMultSheet();
            var query = new QueryModel { Nsrsbh = "", Sfzjlx_dm = "201", Sfzjhm = "120103196404040044" };
            Assert.Null(sht.GetDataFromDB(query));

            // M60BZ "Y" makes ReadData return null and leave a message naming the age limit.
            Assert.Null(sht.ReadData(query, Reply(query.Sfzjhm, "10210", "1021000002120001", "", "20240101", "Y")));
            Assert.Contains("缴费人本年年满60周岁", query.Message);
            // 没有登记缓存，凭证请求无从生成
            var db = DBHelper.GetDBM();
            // A refused reply stores nothing for this ID. The database is closed afterwards so the
            // file is free for the next test.
            Assert.Empty(db.Query<QueryModel>(q => q.Sfzjhm == query.Sfzjhm));
            db.Close();
        }
    }
}
