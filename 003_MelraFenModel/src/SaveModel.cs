/*
 * Fills model objects from name-to-value dictionaries through reflection.
 * SaveModelUtil.SetObjectValue finds a public property by its exact name and picks a conversion by
 * testing the lowercased full name of the property type for substrings. It silently skips missing
 * properties, unparseable values and types it does not handle. SaveModel<T> keeps one lazily
 * created T that SetModel fills and GetModel returns, and SaveModel<T,L> adds SetList, which
 * builds one L per dictionary, splits values of the form code|name, and stores the result on that
 * same T as a List<L> or an L[]. QueryModel is a plain property bag that these helpers can fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MelraFen.Model
{
    /// <summary>
    /// 保存model
    /// </summary>
    public class SaveModelUtil
    {
        /// <summary>
        /// 获取对象中的某个属性值
        /// </summary>
        public static object GetObjectValue(object obj, string fieldname)
        {
            // A null object, a name with no matching public property, or a property that really
            // holds null all return null, so callers cannot tell these cases apart.
            if (obj == null)
            {
                return null;
            }
            if (obj.GetType() == null)
                return null;
            // GetProperty matches the name case-sensitively, so "nsrsbh" does not find a property
            // named NSRSBH.
            if (obj.GetType().GetProperty(fieldname) == null)
                return null;

            // The second argument is the index list, passed as null because only non-indexed
            // properties are read.
            return obj.GetType().GetProperty(fieldname).GetValue(obj, null);
        }
        /// <summary>
        /// 设置对象中的某个属性值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="fieldname">字段名称</param>
        /// <param name="value">设置的值</param>
        public static void SetObjectValue(object obj, string fieldname, object value)
        {
            // Null becomes an empty string so that the ToString calls below never see null. For a
            // string property this stores "", and for a numeric or date property the parse of ""
            // fails and the property keeps its current value.
            if (value == null)
                value = "";

            if (obj.GetType() == null)
                return;

            // Keys that name no public property of obj are ignored without an error, so a
            // misspelled key simply has no effect. obj itself must not be null when this method is
            // called.
            if (obj.GetType().GetProperty(fieldname) == null)
                return;

            //如果这个字段的类型是Int类型
            if (obj.GetType().GetProperty(fieldname).PropertyType.ToString().ToLower().Contains("int"))
            {
                // The tests run in order and the first match wins. Any type whose full name
                // contains "int" takes this branch, for example System.Int32 or Nullable<Int32>,
                // so a later test is never reached for such a name.
                int i = 0;
                // If the value does not parse, for example "abc" or "", nothing is assigned and
                // the method still returns, leaving the property's old value in place.
                if (int.TryParse(value.ToString(), out i))
                {
                    obj.GetType().GetProperty(fieldname).SetValue(obj, i, null);
                }
                return;
            }
            //如果这个字段是double类型
            if (obj.GetType().GetProperty(fieldname).PropertyType.ToString().ToLower().Contains("double"))
            {
                double d = 0f;
                // double.TryParse uses the current culture, so a value like "1,5" may parse
                // differently depending on the machine's regional settings.
                if (double.TryParse(value.ToString(), out d))
                {
                    obj.GetType().GetProperty(fieldname).SetValue(obj, d, null);
                }
                return;
            }
            //如果是日期类型
            if (obj.GetType().GetProperty(fieldname).PropertyType.ToString().ToLower().Contains("date"))
            {
                DateTime dt = new DateTime();
                // DateTime.TryParse is culture-sensitive as well, so "2013-05-28" parses, while
                // day/month order in other formats depends on the current culture.
                if (DateTime.TryParse(value.ToString(), out dt))
                {
                    obj.GetType().GetProperty(fieldname).SetValue(obj, dt, null);
                }
                return;
            }
            //如果是string类型
            if (obj.GetType().GetProperty(fieldname).PropertyType.ToString().ToLower().Contains("string"))
            {
                // Any value is stored through its ToString here, so a non-string value such as an
                // int 5 is stored as "5".
                obj.GetType().GetProperty(fieldname).SetValue(obj, value.ToString(), null);
                return;
            }
            //如果是model对象
            if (obj.GetType().GetProperty(fieldname).PropertyType.ToString().ToLower().Contains("melrafen.model"))
            {
                // This matches any type whose full name contains the model namespace, including
                // arrays and generic lists of model types. It is the branch SetList relies on. The
                // value is assigned as is (an empty string as null), so its runtime type must
                // already fit the property.
                obj.GetType().GetProperty(fieldname).SetValue(obj, "".Equals(value) ? null : value, null);
                // After this branch the method ends. A property whose type matches none of the
                // tests, such as bool (QueryModel.LDHBZ), decimal or object (QueryModel.Data), is
                // never assigned by this method.
                return;
            }
        }
    }

    /// <summary>
    /// 保存接口单个model
    /// </summary>
    public class SaveModel<T>
    {
        /// <summary>
        /// This is the single instance this builder fills. It is created on first use by SetModel
        /// or GetModel, which requires T to have a public parameterless constructor.
        /// </summary>
        T _t = default(T);

        /// <summary>
        /// 设置对象具体值
        /// </summary>
        public void SetModel(Dictionary<string, object> valuelist)
        {
            Type type = typeof(T);
            // Creation happens only when nothing exists yet, so repeated calls keep adding values
            // to the same object instead of starting over.
            if (_t == null)
                _t = (T)Activator.CreateInstance(type);

            // Each key is applied independently through SetObjectValue, so keys that fail to
            // convert or name no property are dropped without stopping the others.
            foreach (string fieldname in valuelist.Keys)
            {
                SaveModelUtil.SetObjectValue(_t, fieldname, valuelist[fieldname]);
            }
        }

        /// <summary>
        /// 设置对象具体值
        /// </summary>
        public void SetModel(T t,Dictionary<string, object> valuelist)
        {
            // This overload writes into the caller's object t and leaves the builder's own
            // instance untouched.
            foreach (string fieldname in valuelist.Keys)
            {
                SaveModelUtil.SetObjectValue(t, fieldname, valuelist[fieldname]);
            }
        }

        /// <summary>
        /// 获取model对象
        /// </summary>
        public T GetModel()
        {
            // GetModel returns the same instance on every call, so anything set later through
            // SetModel or SetList also appears on an object already handed out.
            if (_t == null)
            {
                Type type = typeof(T);
                _t = (T)Activator.CreateInstance(type);
            }
            return this._t;
        }
    }

    /// <summary>
    /// 保存接口的对象
    /// </summary>
    public class SaveModel<T, L> : SaveModel<T>
    {
        /// <summary>
        /// This field is separate from the base class's private _t. SetList fills it from
        /// GetModel(), so for a reference type T both point to the same object.
        /// </summary>
        T _t = default(T);
       
        /// <summary>
        /// 设置遍历的对象具体值
        /// </summary>
        /// <param name="fieldname">遍历对象存储的字段</param>
        public void SetList(List<Dictionary<string, object>> list, string fieldname, bool islist)
        {
            Type type = typeof(L);

            List<L> l = new List<L>();
            foreach (Dictionary<string, object> valuelist in list)
            {
                // A new L is built for every dictionary, so the list has exactly one entry per
                // input dictionary, and an empty input gives an empty list.
                L temp = (L)Activator.CreateInstance(type);

                foreach (string fieldname2 in valuelist.Keys)
                {
                    var tempobj = valuelist[fieldname2];

                    // A null value is written as "", which SetObjectValue treats like any other
                    // empty input.
                    if (tempobj != null)
                    {

                        // Only the string form is checked for the '|' separator, so any value
                        // whose ToString contains '|' is split.
                        string objvalue = tempobj.ToString();
                        //如果设置是固定码表
                        if (objvalue.Split('|').Length > 1)
                        {

                            // Only the part before the first '|' goes into the named field. For
                            // example, key BBLX_DM with value "SB_01|正常申报" sets BBLX_DM to
                            // "SB_01", and any pieces after a second '|' are dropped.
                            SaveModelUtil.SetObjectValue(temp, fieldname2, objvalue.Split('|')[0]);
                            //如果设置的字段是指代码，则赋值名称
                            if (fieldname2.Contains("_DM"))
                            {
                                // Continuing the example, BBLX_DM becomes BBLX_MC, which receives
                                // "正常申报". Replace swaps every "_DM" in the key, and if L has no
                                // such _MC property the name part is ignored.
                                SaveModelUtil.SetObjectValue(temp, fieldname2.Replace("_DM", "_MC"), objvalue.Split('|')[1]);
                            }
                        }
                        else
                        {
                            // Values without '|' are passed as the original object, not as its
                            // string form, so SetObjectValue does its own conversion.
                            SaveModelUtil.SetObjectValue(temp, fieldname2, valuelist[fieldname2]);
                        }
                    }
                    else
                    {
                        SaveModelUtil.SetObjectValue(temp, fieldname2, "");
                    }
                }

                l.Add(temp);

            }

            // This creates the T instance if it does not exist yet, so SetList works even when
            // SetModel was never called.
            _t = GetModel();


            // The flag must match the target property's declared type: List<L> when true, L[] when
            // false. A mismatch makes the reflection setter throw.
            if (islist)
            {
                SaveModelUtil.SetObjectValue(_t, fieldname, l);
            }
            else
            {
                SaveModelUtil.SetObjectValue(_t, fieldname, l.ToArray());
            }


        }      

    
    }


    /// <summary>
    /// 查询结果Model
    /// </summary>
    public class QueryModel
    {

        /// <summary>
        /// 证件类型
        /// </summary>
        string _sfzjlx_dm;
        /// <summary>
        /// 证件号码
        /// </summary>
        string _sfzjhm;
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        string _nsrsbh;
        /// <summary>
        /// 登记序号
        /// </summary>
        string _djxh;
        /// <summary>
        /// 开始时间
        /// </summary>
        DateTime _startTime;
        /// <summary>
        /// 截止时间
        /// </summary>
        DateTime _endTime;
        /// <summary>
        /// 接口名称
        /// </summary>
        string _interfaceName;
        /// <summary>
        /// 提交的数据
        /// </summary>
        object _data;
        /// <summary>
        /// 存储时间
        /// </summary>
        DateTime _saveTime;
        /// <summary>
        /// 征收项目代码DZSWSJ_SB_169
        /// </summary>
        string _zSXM_DM;
        /// <summary>
        /// 人员编号
        /// </summary>
        string _rYBH;
        /// <summary>
        /// 姓名
        /// </summary>
        string _xM;
        /// <summary>
        /// 社保编码
        /// </summary>
        string _sbbm;
        /// <summary>
        /// 最高税务机关代码
        /// </summary>
        string _zGSWSKFJ_DM;
        /// <summary>
        /// 申请操作代码
        /// </summary>
        string _sQCZ_DM;
        /// <summary>
        /// 签约信息返回
        /// </summary>
        string _message;

        /// <summary>
        /// These fields follow the same field-per-property pattern as the rest of this class, and
        /// through SetObjectValue they are set by the exact property names CHECK_XZQH and
        /// MESS_XZQH.
        /// </summary>
        string _cHECK_XZQH;
        string _mESS_XZQH;
        /// <summary>
        /// 校验窗口
        /// </summary>
        string _mESS_JBJG;
        /// <summary>
        /// 是否录导合并
        /// </summary>
        bool _lDHBZ;
        /// <summary>
        /// 预录入日期
        /// </summary>
        DateTime _yLXJRQ;

        /// <summary>
        /// CHECK_JBJG is a string property, so SetObjectValue stores any value given for it through
        /// ToString.
        /// </summary>
        string _cHECK_JBJG;

        /// <summary>
        /// The lowercase field backs CBCXJM_SFZJHM, so reflection must use the uppercase property
        /// name, not the field name.
        /// </summary>
        string cbcxjm_sfzjhm;

        /// <summary>
        /// 证件类型
        /// </summary>
        public string Sfzjlx_dm
        {
            get { return _sfzjlx_dm; }
            set { _sfzjlx_dm = value; }
        }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string Sfzjhm
        {
            get { return _sfzjhm; }
            set { _sfzjhm = value; }
        }
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string Nsrsbh
        {
            get { return _nsrsbh; }
            set { _nsrsbh = value; }
        }
        /// <summary>
        /// 登记序号
        /// </summary>
        public string Djxh
        {
            get { return _djxh; }
            set { _djxh = value; }
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime
        {
            // The DateTime properties default to DateTime.MinValue until set, and through
            // SetObjectValue a value DateTime.TryParse cannot read leaves that default.
            get { return _startTime; }
            set { _startTime = value; }
        }
        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        /// <summary>
        /// 接口名称
        /// </summary>
        public  string InterfaceName
        {
            get { return _interfaceName; }
            set { _interfaceName = value; }
        }
        /// <summary>
        /// 提交的数据
        /// </summary>
        public object Data
        {
            // Data is typed as object, which matches none of SetObjectValue's type tests, so it
            // has to be assigned directly.
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// 存储时间
        /// </summary>
        public DateTime SaveTime
        {
            get { return _saveTime; }
            set { _saveTime = value; }
        }

        /// <summary>
        /// 征收项目代码DZSWSJ_SB_169
        /// </summary>
        public string TaxItemCode
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }
        /// <summary>
        /// 人员编号
        /// </summary>
        public string StaffNo
        {
            get { return _rYBH; }
            set { _rYBH = value; }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string PersonName
        {
            get { return _xM; }
            set { _xM = value; }
        }
        /// <summary>
        /// 社保编码
        /// </summary>
        public string DeclarationCode
        {
            get { return _sbbm; }
            set { _sbbm = value; }
        }
        /// <summary>
        /// 最高税务机关代码
        /// </summary>
        public string ZGSWSKFJ_DM
        {
            get { return _zGSWSKFJ_DM; }
            set { _zGSWSKFJ_DM = value; }
        }
        /// <summary>
        /// 申请操作代码
        /// </summary>
        public string SQCZ_DM
        {
            get { return _sQCZ_DM; }
            set { _sQCZ_DM = value; }
        }
        /// <summary>
        /// 签约信息返回
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }


        public string CHECK_XZQH
        {
            get { return  _cHECK_XZQH; }
            set {  _cHECK_XZQH = value; }
        }

        public string MESS_XZQH
        {
            get { return  _mESS_XZQH; }
            set {  _mESS_XZQH = value; }
        }
        /// <summary>
        /// 校验窗口
        /// </summary>
        public string MESS_JBJG
        {
            get { return _mESS_JBJG; }
            set { _mESS_JBJG = value; }
        }
        /// <summary>
        /// 是否录导合并
        /// </summary>
        public bool LDHBZ
        {
            // The bool type of LDHBZ is not handled by SetObjectValue, so dictionary-driven
            // filling never changes it from false.
            get { return _lDHBZ; }
            set { _lDHBZ = value; }
        }
        /// <summary>
        /// 预录入日期
        /// </summary>
        public DateTime YLXJRQ
        {
            get { return _yLXJRQ; }
            set { _yLXJRQ = value; }
        }

        public string CHECK_JBJG
        {
            get { return _cHECK_JBJG; }
            set {  _cHECK_JBJG = value; }
        }

        public string CBCXJM_SFZJHM
        {
            get { return cbcxjm_sfzjhm; }
            set {  cbcxjm_sfzjhm = value; }
        }
        /// <summary>
        /// 社保经办机构代码
        /// </summary>
        public string SBJBJG_DM { get; set; }
        /// <summary>
        /// 主管税务机关代码
        /// </summary>
        public string ZGSWJG_DM { get; set; }

    }
}
