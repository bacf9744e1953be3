// 代替 db4o（Db4objects.Db4o 嵌入式对象数据库）：只实现 MelraFen 调用到的成员。
// 对象整体保存在打开的文件中（BinaryFormatter，未标 [Serializable] 的类按字段保存），文件格式不是 db4o 的格式。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Db4objects.Db4o.Ext;

namespace Db4objects.Db4o
{
    public interface IObjectContainer
    {
        IList<T> Query<T>();
        IList<T> Query<T>(Predicate<T> match);
        Db4objects.Db4o.Query.IQuery Query();
        IObjectSet QueryByExample(object template);
        void Store(object obj);
        void Delete(object obj);
        void Commit();
        bool Close();
        IExtObjectContainer Ext();
    }

    public interface IObjectSet : IList
    {
        bool HasNext();
        object Next();
        void Reset();
        IExtObjectSet Ext();
    }

    /// <summary>
    /// 配置（没有可设置的项）
    /// </summary>
    public class EmbeddedConfiguration { }

    public static class Db4oEmbedded
    {
        /// <summary>
        /// Returns an empty object, so none of db4o's settings, such as file locking or update
        /// depth, can be changed here.
        /// </summary>
        public static EmbeddedConfiguration NewConfiguration() { return new EmbeddedConfiguration(); }

        public static IObjectContainer OpenFile(EmbeddedConfiguration config, string path) { return new FileContainer(path); }
    }

    /// <summary>
    /// 打开时读入文件中的全部对象（键为对象 ID，按存入顺序），Commit/Close 时有改动才写回文件
    /// </summary>
    class FileContainer : IExtObjectContainer, IReflector
    {
        static readonly object fileLock = new object();
        readonly string path;
        SortedList<long, object> objects = new SortedList<long, object>();
        bool changed;

        /// <summary>
        /// Several containers can open the same path here, each holding its own copy, and the last
        /// Commit overwrites the file; db4o locks an open file by default and rejects a second
        /// open.
        /// </summary>
        public FileContainer(string path)
        {
            this.path = path;
            lock (fileLock)
            {
                if (File.Exists(path) && new FileInfo(path).Length > 0)
                    using (var fs = File.OpenRead(path))
                        objects = (SortedList<long, object>)Formatter().Deserialize(fs);
            }
        }

        static BinaryFormatter Formatter()
        {
            return new BinaryFormatter { SurrogateSelector = new FieldSurrogate() };
        }

        public IList<T> Query<T>() { return objects.Values.OfType<T>().ToList(); }

        public IList<T> Query<T>(Predicate<T> match) { return objects.Values.OfType<T>().Where(o => match(o)).ToList(); }

        public Db4objects.Db4o.Query.IQuery Query() { return new Db4objects.Db4o.Query.SodaQuery(this); }

        public IObjectSet QueryByExample(object template)
        {
            return Select(o => template == null || template.GetType().IsInstanceOfType(o) && Matches(template, o));
        }

        /// <summary>
        /// 样例中非 null、非默认值的字段必须相等（引用类型的字段按其字段逐层比较）
        /// </summary>
        static bool Matches(object template, object obj)
        {
            foreach (FieldInfo f in Fields(template.GetType()))
            {
                object v = f.GetValue(template), w = f.GetValue(obj);
                if (v == null || v is ValueType && v.Equals(Activator.CreateInstance(v.GetType())))
                    continue;
                bool plain = v is string || v is ValueType;
                if (plain ? !v.Equals(w) : w == null || !v.GetType().IsInstanceOfType(w) || !Matches(v, w))
                    return false;
            }
            return true;
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal ObjectSet Select(Func<object, bool> match)
        {
            var set = new ObjectSet();
            foreach (var p in objects.Where(p => match(p.Value)))
            {
                set.Add(p.Value);
                set.Ids.Add(p.Key);
            }
            return set;
        }

        /// <summary>
        /// A stored object stays held by reference, and everything it reaches is rewritten on the
        /// next Commit, whereas db4o updates a re-stored object only to its update depth.
        /// </summary>
        public void Store(object obj)
        {
            if (!objects.Values.Any(o => ReferenceEquals(o, obj)))
                objects.Add(objects.Count == 0 ? 1 : objects.Keys[objects.Count - 1] + 1, obj);
            changed = true;
        }

        public void Delete(object obj)
        {
            foreach (var p in objects.Where(p => ReferenceEquals(p.Value, obj)).ToList())
                objects.Remove(p.Key);
            changed = true;
        }

        public void Commit()
        {
            if (!changed)
                return;
            lock (fileLock)
            {
                using (var fs = File.Create(path))
                    Formatter().Serialize(fs, objects);
            }
            changed = false;
        }

        public bool Close()
        {
            Commit();
            return true;
        }

        public IExtObjectContainer Ext() { return this; }

        public IStoredClass[] StoredClasses()
        {
            return objects.Values.Select(o => o.GetType()).Distinct().Select(t => (IStoredClass)new StoredClass(t)).ToArray();
        }

        public IReflector Reflector() { return this; }

        /// <summary>
        /// Returns a System.Type, or null when neither the stored objects nor Type.GetType know the
        /// name, whereas db4o's reflector returns a reflect class.
        /// </summary>
        public object ForName(string name)
        {
            return objects.Values.Select(o => o.GetType()).FirstOrDefault(t => StoredClass.NameOf(t) == name) ?? Type.GetType(name);
        }
    }

    /// <summary>
    /// 查询结果：列表加上一个从头读起的游标
    /// </summary>
    class ObjectSet : ArrayList, IObjectSet, IExtObjectSet
    {
        internal readonly List<long> Ids = new List<long>();
        int position;

        public bool HasNext() { return position < Count; }

        public object Next() { return this[position++]; }

        public void Reset() { position = 0; }

        public IExtObjectSet Ext() { return this; }

        public long[] GetIDs() { return Ids.ToArray(); }
    }

    /// <summary>
    /// 未标 [Serializable] 的类按全部实例字段保存和还原
    /// </summary>
    class FieldSurrogate : ISurrogateSelector, ISerializationSurrogate
    {
        public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            selector = this;
            return type.IsSerializable || type.IsInterface ? null : this;
        }

        public void ChainSelector(ISurrogateSelector selector) { throw new NotSupportedException(); }

        public ISurrogateSelector GetNextSelector() { return null; }

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            int i = 0;
            foreach (FieldInfo f in FileContainer.Fields(obj.GetType()))
                info.AddValue("f" + i++, f.GetValue(obj), f.FieldType);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            int i = 0;
            foreach (FieldInfo f in FileContainer.Fields(obj.GetType()))
                f.SetValue(obj, info.GetValue("f" + i++, f.FieldType));
            return obj;
        }
    }
}

namespace Db4objects.Db4o.Ext
{
    public interface IExtObjectContainer : IObjectContainer
    {
        IStoredClass[] StoredClasses();
        IReflector Reflector();
    }

    public interface IReflector
    {
        /// <summary>
        /// 按 GetName() 给出的类名找到类（结果交给 IQuery.Constrain）
        /// </summary>
        object ForName(string name);
    }

    public interface IExtObjectSet
    {
        long[] GetIDs();
    }

    public interface IStoredClass
    {
        string GetName();
    }

    class StoredClass : IStoredClass
    {
        readonly Type type;

        public StoredClass(Type type) { this.type = type; }

        /// <summary>
        /// “命名空间.类名, 程序集名”
        /// </summary>
        public static string NameOf(Type t) { return t.FullName + ", " + t.Assembly.GetName().Name; }

        public string GetName() { return NameOf(type); }
    }
}

namespace Db4objects.Db4o.Query
{
    public interface IQuery
    {
        IQuery Constrain(object constraint);
        IObjectSet Execute();
    }

    /// <summary>
    /// Constrain 给类（Type）时取该类的对象，给对象时按样例查询；不加约束取全部
    /// </summary>
    class SodaQuery : IQuery
    {
        readonly FileContainer container;
        object constraint;

        public SodaQuery(FileContainer container) { this.container = container; }

        public IQuery Constrain(object constraint)
        {
            this.constraint = constraint;
            return this;
        }

        public IObjectSet Execute()
        {
            var type = constraint as Type;
            return type != null ? container.Select(type.IsInstanceOfType) : container.QueryByExample(constraint);
        }
    }
}

namespace Db4objects.Db4o.Linq
{
    public static class Db4oLinqExtensions
    {
        /// <summary>
        /// 使 from T s in db 可用：取出容器中全部 T
        /// </summary>
        public static IEnumerable<T> Cast<T>(this IObjectContainer container) { return container.Query<T>(); }
    }
}
