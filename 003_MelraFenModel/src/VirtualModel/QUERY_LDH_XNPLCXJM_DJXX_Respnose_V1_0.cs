/*
 * Holds only the status part of a batch query reply read from an XML document whose root element
 * is ROOT. It keeps ten strings, each in a private field behind a plain get/set property. No
 * property has an XmlElement attribute, so XmlSerializer uses each property name as the element
 * name, and renaming a property changes the XML it reads and writes. The type has no member for
 * registration rows, so XmlSerializer skips any such elements in the reply while it fills this
 * object.
 */
using System.Xml.Serialization;

namespace MelraFen.Model.VirtualModel
{
    /// <summary>
    /// 联动获批量LDH_XNPLCXJM_DJXX_Respnose_V1_0接受数据
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("ROOT")]
    [System.SerializableAttribute()]
    public class QUERY_LDH_XNPLCXJM_DJXX_Respnose_V1_0
    {
        /// <summary>
        /// 消息序列号
        /// </summary>
        private string _wJXH;
        /// <summary>
        /// 返回数据个数
        /// </summary>
        private string _nUM;
        /// <summary>
        /// 接口调用结果
        ///1：成功
        ///9：失败
        ///2：接口调用成功,但校验不通通过，说明原因
        ///6：数据校验通过，但未找到相关数据
        /// </summary>
        private string _jCSJ_JK_CODE;
        /// <summary>
        /// 接口信息
        /// </summary>
        private string _jCSJ_JK_MESS;
        /// <summary>
        /// 没有查询出数据的人员信息(当设置JCSJ_JK_REASON=6时，该标签有值，原样返回所查询的数据)
        /// </summary>
        private string _jCSJ_JK_REASON;
        /// <summary>
        /// 调用状态
        /// </summary>
        private string _jCSJ_SBF_CODE;
        /// <summary>
        /// 调用原因
        /// </summary>
        private string _jCSJ_SBF_MESS;
        /// <summary>
        /// 服务器当前系统时间
        /// </summary>
        private string _gXSJ;
        /// <summary>
        /// 目前被查询表最大的ID
        /// </summary>
        private string _mAXID;
        /// <summary>
        /// 保留字段
        /// </summary>
        private string _fWQSJ;

        /// <summary>
        /// 消息序列号
        /// </summary>
        public string WJXH
        {
            // XmlSerializer reads and writes through these accessors. It includes a property only
            // while both get and set stay public, so removing the setter would drop WJXH from the
            // XML.
            get
            {
                return this._wJXH;
            }
            set
            {
                this._wJXH = value;
            }
        }

        /// <summary>
        /// 返回数据个数
        /// </summary>
        public string NUM
        {
            get
            {
                return this._nUM;
            }
            // The count is stored as text exactly as received. Nothing here checks that it is a
            // number, so any count arithmetic must parse it. An absent NUM element leaves this
            // null.
            set
            {
                this._nUM = value;
            }
        }

        /// <summary>
        /// 接口调用结果
        ///1：成功
        ///9：失败
        ///2：接口调用成功,但校验不通通过，说明原因
        ///6：数据校验通过，但未找到相关数据
        /// </summary>
        public string JCSJ_JK_CODE
        {
            // The code stays as raw text, so callers compare it with strings, not integers. A
            // reply without this element leaves it null, which matches none of the listed codes,
            // so callers need a branch for that case too.
            get
            {
                return this._jCSJ_JK_CODE;
            }
            set
            {
                this._jCSJ_JK_CODE = value;
            }
        }

        /// <summary>
        /// 接口信息
        /// </summary>
        public string JCSJ_JK_MESS
        {
            get
            {
                return this._jCSJ_JK_MESS;
            }
            set
            {
                this._jCSJ_JK_MESS = value;
            }
        }

        /// <summary>
        /// 没有查询出数据的人员信息(当设置JCSJ_JK_REASON=6时，该标签有值，原样返回所查询的数据)
        /// </summary>
        public string JCSJ_JK_REASON
        {
            get
            {
                return this._jCSJ_JK_REASON;
            }
            set
            {
                this._jCSJ_JK_REASON = value;
            }
        }

        /// <summary>
        /// 调用状态
        /// </summary>
        public string JCSJ_SBF_CODE
        {
            get
            {
                return this._jCSJ_SBF_CODE;
            }
            set
            {
                this._jCSJ_SBF_CODE = value;
            }
        }

        /// <summary>
        /// 调用原因
        /// </summary>
        public string JCSJ_SBF_MESS
        {
            get
            {
                return this._jCSJ_SBF_MESS;
            }
            set
            {
                this._jCSJ_SBF_MESS = value;
            }
        }

        /// <summary>
        /// 服务器当前系统时间
        /// </summary>
        public string GXSJ
        {
            get
            {
                return this._gXSJ;
            }
            set
            {
                this._gXSJ = value;
            }
        }

        /// <summary>
        /// 目前被查询表最大的ID
        /// </summary>
        public string MAXID
        {
            // This is a string, like GXSJ. Compared as text, "9" sorts after "10", so it must be
            // parsed before it can be ordered by value.
            get
            {
                return this._mAXID;
            }
            set
            {
                this._mAXID = value;
            }
        }

        /// <summary>
        /// 保留字段
        /// </summary>
        public string FWQSJ
        {
            // The element name is FWQSJ, taken from the property name. The value is copied through
            // unchanged.
            get
            {
                return this._fWQSJ;
            }
            set
            {
                this._fWQSJ = value;
            }
        }
    }
}
