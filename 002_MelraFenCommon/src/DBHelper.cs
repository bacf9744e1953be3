/*
 * Opens embedded db4o files in the application base directory, dbm.yap through GetDBM and dbs.yap
 * through GetDBS, and returns the open container to the caller. Initial runs the CommonParam
 * loaders only while dbs.yap does not exist yet. Clear removes from dbm.yap the stored objects of
 * every class whose name contains "MelraFen", commits once, and logs any exception instead of
 * throwing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Db4objects.Db4o;
using Db4objects.Db4o.Ext;
using System.IO;
using MelraFen.Model;

namespace MelraFen.Common
{
    public class DBHelper
    {
        // 获取数据库操作对象
        public static IObjectContainer GetDBM()
        {
            string dbPath = AppDomain.CurrentDomain.BaseDirectory + "dbm.yap";

            // Each call opens a new container; the caller owns it and must close it.
            IObjectContainer obj = Db4oEmbedded.OpenFile(Db4oEmbedded.NewConfiguration(), dbPath);

            return obj;
        }

        /// <summary>
        /// 初始化缓存库
        /// </summary>
        public static void Initial()
        {
            string dbPath = AppDomain.CurrentDomain.BaseDirectory + "dbs.yap";

            // Only file existence is checked, so an existing but empty dbs.yap skips all loaders.
            if (!File.Exists(dbPath))
            {
                CommonParam.AddJGModel();
                CommonParam.LoadSbyzCsv();
                CommonParam.LoadZsxmCsv();
                CommonParam.LoadCodeCsv<Class_XZQYCode>("xzqy.csv");
                CommonParam.LoadCodeCsv<Class_YHHBCode>("yhhb.csv");
                CommonParam.LoadCodeCsv<Class_YHYYWDCode>("yhyywd.csv");
            }
        }

        public static IObjectContainer GetDBS()
        {
            string dbPath = AppDomain.CurrentDomain.BaseDirectory + "dbs.yap";

            IObjectContainer obj = Db4oEmbedded.OpenFile(Db4oEmbedded.NewConfiguration(), dbPath);

            return obj;
        }

        /// <summary>
        /// 清除数据库
        /// </summary>
        /// <returns></returns>
        public static void Clear()
        {
            IObjectContainer db = null;
            try
            {
                db = DBHelper.GetDBM();

                IStoredClass[] objClass = db.Ext().StoredClasses();

                foreach (IStoredClass item in objClass)
                {
                    string name = item.GetName();

                    // Substring match on the stored class name decides which classes are emptied.
                    if (name.Contains("MelraFen"))
                    {
                        var q = db.Query();

                        var c = q.Constrain(db.Ext().Reflector().ForName(name));

                        var objs = q.Execute();

                        // The ID array only supplies the count of results to read by index.
                        long[] ids = objs.Ext().GetIDs();

                        List<object> listId = new List<object>();

                        for (int i = 0; !(i > ids.Length - 1); i++)
                        {
                            object data = null;

                            // 读取失败时复位后再读一次，仍读不到则跳过该对象
                            for (int tries = 0; data == null && tries < 2; tries++)
                            {
                                try
                                {
                                    data = objs[i];
                                }
                                catch
                                {
                                    // Reset rewinds the result set before the second read attempt.
                                    objs.Reset();
                                }
                            }

                            if (data != null)
                                listId.Add(data);
                        }

                        // Deletion starts only after every readable object of this class has been
                        // collected.
                        foreach (var item1 in listId)
                        {
                            db.Delete(item1);
                        }
                    }
                }

                // One commit covers the deletions of all matching classes.
                db.Commit();
                db.Close();
            }
            catch (Exception ex)
            {
                CommonFun.Log("清除缓存库发生异常", ex.ToString());
            }
            finally
            {
                // Closes the container on the path where an exception skipped the close above.
                if (db != null)
                {
                    db.Close();
                }
            }
        }
    }
}
