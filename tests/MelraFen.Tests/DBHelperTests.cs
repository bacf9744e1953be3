/*
 * Stores objects in the db4o files behind DBHelper, closes the container and reopens it, so that
 * what each test reads comes from dbs.yap or dbm.yap on disk rather than from memory. Most tests
 * leave the files in place, so a fresh GUID in each test's key keeps its queries to its own
 * objects. The last test deletes dbm.yap first and checks that DBHelper.Clear removes only the
 * program's own classes. All of them run in the "db4o files" collection, so no other class of that
 * collection touches the files at the same time.
 */
using System;
using System.IO;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel;
using Xunit;

namespace MelraFen.Tests
{
    /// <summary>
    /// dbs.yap/dbm.yap 在程序目录下，凡用到这两个文件的测试类都放进 "db4o files" 集合，避免并行
    /// </summary>
    [Collection("db4o files")]
    public class DBHelperTests
    {
        [Fact]
        public void StoredObjectsComeBackAfterReopen()
        {
            string tag = Guid.NewGuid().ToString();
            var db = DBHelper.GetDBS();
            db.Store(new QueryModel { InterfaceName = tag, Data = new QUERY_SBF_XTCS_Response { SXXXX = new SXXXX { SXX = new[] { new SXX { ZSXM_DM = "10210" } } } } });
            // A second object whose name only starts with the tag shows that the query matches the
            // name exactly, so Assert.Single expects one hit.
            db.Store(new QueryModel { InterfaceName = tag + "-other" });
            db.Close();

            db = DBHelper.GetDBS();
            var list = db.Query<QueryModel>(s => s.InterfaceName == tag);
            db.Close();

            Assert.Single(list);
            // The nested SXXXX and SXX array come back under Data, so storing a QueryModel stores
            // the whole object graph it points to.
            Assert.Equal("10210", ((QUERY_SBF_XTCS_Response)list[0].Data).SXXXX.SXX[0].ZSXM_DM);
        }

        [Fact]
        public void QueryByExampleMatchesOnlyTheFieldsThatAreSet()
        {
            string pm = Guid.NewGuid().ToString();
            var db = DBHelper.GetDBS();
            db.Store(new ZSPMDMBCode { ZSXM_DM = "A", ZSPM_DM = pm, ZSPMMC = "甲", IsCheck = true });
            db.Store(new ZSPMDMBCode { ZSXM_DM = "B", ZSPM_DM = pm, ZSPMMC = "乙" });
            db.Close();

            db = DBHelper.GetDBS();
            // Fields left null or at their default are not compared: IsCheck false in the example
            // still matches the stored true, and ZSXM_DM "A" picks the first of the two objects
            // that share pm.
            var set = db.QueryByExample(new ZSPMDMBCode { ZSXM_DM = "A", ZSPM_DM = pm });
            Assert.True(set.HasNext());
            Assert.Equal("甲", (set.Next() as ZSPMDMBCode).ZSPMMC);
            Assert.False(set.HasNext());
            db.Close();
        }

        [Fact]
        public void StoringAnObjectTakenFromTheContainerUpdatesIt()
        {
            string key = Guid.NewGuid().ToString();
            var db = DBHelper.GetDBS();
            db.Store(new QUERY_SBF_XTCS_Request { SBJBJG_DM = key, ND = "2024" });
            db.Close();

            db = DBHelper.GetDBS();
            // The request comes out of the open container, so storing it again updates that same
            // object instead of adding a copy, which Assert.Single below checks.
            var req = db.QueryByExample(new QUERY_SBF_XTCS_Request { SBJBJG_DM = key }).Next() as QUERY_SBF_XTCS_Request;
            req.Response = new QUERY_SBF_XTCS_Response();
            db.Store(req);
            db.Close();

            db = DBHelper.GetDBS();
            var list = db.Query<QUERY_SBF_XTCS_Request>(r => r.SBJBJG_DM == key);
            db.Close();
            Assert.Single(list);
            Assert.NotNull(list[0].Response);
        }

        [Fact]
        public void DeleteRemovesTheObject()
        {
            string code = Guid.NewGuid().ToString();
            var db = DBHelper.GetDBS();
            db.Store(new JGCode { Code = code });
            db.Close();

            db = DBHelper.GetDBS();
            db.Delete(db.Query<JGCode>(j => j.Code == code)[0]);
            db.Commit();
            db.Close();

            db = DBHelper.GetDBS();
            Assert.Empty(db.Query<JGCode>(j => j.Code == code));
            db.Close();
        }

        [Fact]
        public void ClearEmptiesOnlyTheMelraFenClassesOfDbm()
        {
            // With dbm.yap deleted, the file holds only the three objects stored below.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "dbm.yap");
            var db = DBHelper.GetDBM();
            db.Store(new QueryModel { InterfaceName = "QUERY_SBF_DJXX:XNH" });
            db.Store(new QUERY_SBF_XTCS_Request { ND = "2024" });
            // System.Version is not a MelraFen type, so Clear is expected to leave this one object
            // in place.
            db.Store(new Version(1, 2));
            db.Close();

            DBHelper.Clear();

            db = DBHelper.GetDBM();
            Assert.Empty(db.Query<QueryModel>());
            Assert.Empty(db.Query<QUERY_SBF_XTCS_Request>());
            Assert.Single(db.Query<Version>());
            db.Close();
        }
    }
}
