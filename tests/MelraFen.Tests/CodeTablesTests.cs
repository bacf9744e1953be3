/*
 * Checks the code tables that ship with the program. Deleting dbs.yap from the program directory
 * and calling DBHelper.Initial builds the database again. The tests then query the code classes
 * that pages read, turn codes into names and back through CommonFun, and check that a second
 * Initial leaves an existing database as it is. A last test reads the permission tree from
 * CommonParam.GetQXModel. The class is in the "db4o files" collection, so it does not run
 * alongside other classes that open the same files.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MelraFen.Common;
using MelraFen.Model;
using Xunit;

namespace MelraFen.Tests
{
    /// <summary>
    /// 程序随带的 csv 代码表：DBHelper.Initial 装入 dbs.yap，页面从中查询
    /// </summary>
    [Collection("db4o files")]
    public class CodeTablesTests
    {
        /// <summary>
        /// Removing the file first is what makes Initial load the tables, because Initial leaves an
        /// existing database untouched, as InitialLeavesAnExistingDatabaseAlone shows.
        /// </summary>
        static void InitialFromCsv()
        {
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "dbs.yap");
            DBHelper.Initial();
        }

        [Fact]
        public void InitialFillsEveryCodeTableThePagesQuery()
        {
            InitialFromCsv();

            var db = DBHelper.GetDBS();
            Assert.NotEmpty(db.Query<JGCode>());
            Assert.NotEmpty(db.Query<SBYZCode>());
            Assert.NotEmpty(db.Query<ZSPMDMBCode>());
            // ProtocolWindow 只列出限用、有效都为 Y 的行政区域和银行，网点按银行代码取
            Assert.NotEmpty(db.Query<Class_XZQYCode>(s => s.XYBZ == "Y" && s.YXBZ == "Y"));
            var banks = db.Query<Class_YHHBCode>(s => s.XYBZ == "Y" && s.YXBZ == "Y");
            Assert.NotEmpty(banks);
            // Every listed bank needs at least one branch, because the window fills the branch
            // list by the chosen bank's code.
            Assert.All(banks, b => Assert.NotEmpty(db.Query<Class_YHYYWDCode>(w => w.YHHB_DM == b.YHHB_DM)));
            db.Close();
        }

        [Fact]
        public void CodesTheSheetsSendHaveNamesAndBack()
        {
            InitialFromCsv();

            Assert.Equal("城乡居民养老保险", CommonFun.GetValueFromCode("ZSXM_DM", "10210"));
            Assert.Equal("城乡居民医疗保险", CommonFun.GetValueFromCode("zsxm_dm", "10212"));
            // 灵活就业表格中填的是品目名称，申报时按名称取回代码
            string name = CommonFun.GetValueFromCode("ZSPM_DM", "102010700");
            Assert.Equal("102010700", CommonFun.GetCodeFromValue("ZSPM_DM", name));
            // An unknown code comes back unchanged rather than as null or an empty string.
            Assert.Equal("99999", CommonFun.GetValueFromCode("ZSXM_DM", "99999"));
        }

        [Fact]
        public void InitialLeavesAnExistingDatabaseAlone()
        {
            InitialFromCsv();
            var db = DBHelper.GetDBS();
            int count = db.Query<JGCode>().Count;
            db.Close();

            DBHelper.Initial();

            db = DBHelper.GetDBS();
            Assert.Equal(count, db.Query<JGCode>().Count);
            db.Close();
        }

        [Fact]
        public void PermissionTreeGroupsTheMenuItems()
        {
            var roots = CommonParam.GetQXModel();

            // Top-level nodes only group items; a menu item such as YHGL is a record two levels
            // down, under 系统管理.
            Assert.All(roots, r => Assert.False(r.IsRecord));
            var yhgl = roots.SelectMany(r => r.Children).Single(c => c.Value == "YHGL");
            Assert.True(yhgl.IsRecord);
            Assert.Equal("系统管理", yhgl.Parent.Name);
            Assert.Equal(2, yhgl.Level);
        }
    }
}
