/*
 * Holds one element of an XML tree as a name, an optional text value and a list of child nodes,
 * which callers build up by adding leaf nodes to a root's ChildrenNode before the tree is packed
 * into a request.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelraFen.Model
{
    public class XmlTreeNode
    {
        /// <summary>
        /// Name and Value stay null here; only the child list is created, so Add on ChildrenNode
        /// works at once.
        /// </summary>
        public XmlTreeNode()
        {
            _childrenNode = new List<XmlTreeNode>();
        }
        /// <summary>
        /// Every constructor creates the child list, so ChildrenNode is non-null unless a caller
        /// sets it to null afterwards.
        /// </summary>
        public XmlTreeNode(string name)
        {
            _name = name;
            _childrenNode = new List<XmlTreeNode>();
        }
        /// <summary>
        /// Used for leaf elements such as ZH_ID or LS_XLH, whose text is the value and whose child
        /// list stays empty.
        /// </summary>
        public XmlTreeNode(string name, string value)
        {
            _name = name;
            _value = value;
            _childrenNode = new List<XmlTreeNode>();
        }
        #region 成员属性定义
        private string _name;
        private string _value;
        /// <summary>
        /// Replaceable through the setter, so code walking the tree cannot assume it is the list
        /// the constructor made.
        /// </summary>
        private List<XmlTreeNode> _childrenNode;
         
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 这里的content的值要求如果不为空，则在赋值填充时要加上CDATA
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public List<XmlTreeNode> ChildrenNode
        {
            get { return _childrenNode; }
            set { _childrenNode = value; }
        }

       
        #endregion
    }
}
