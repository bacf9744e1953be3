/*
 * Models a tree node that carries Id, Name, Value, IsRecord and Role data plus links to a Parent
 * and a Children list, and derives its depth from the Parent chain. Nothing here keeps ParentId,
 * Parent and Children in step, so the caller sets each link.
 */
using System.Collections.Generic;

namespace MelraFen.Model
{
    public class QXCode
    {
        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _value;

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private bool _isRecord;

        public bool IsRecord
        {
            get { return _isRecord; }
            set { _isRecord = value; }
        }

        private string _parentId;

        public string ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        private QXCode _parent;

        public QXCode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Children starts null and is not created here, so assign a list before adding to it.
        /// </summary>
        private List<QXCode> _children;

        public List<QXCode> Children
        {
            get { return _children; }
            set { _children = value; }
        }

        private int _level;

        public int Level
        {
            // Each read walks up the Parent chain: a node with no Parent is level 1, its child is
            // 2 and a grandchild is 3. The result overwrites _level, so a value given through the
            // setter is replaced on the next read. The chain must end at a null Parent, or the
            // recursion never stops.
            get {
                if (_parent == null)
                {
                    _level = 1;
                }
                else
                {
                    _level = _parent.Level + 1;
                }
                return _level; }
            set { _level = value; }
        }


        private string[] _role;

        public string[] Role
        {
            get { return _role; }
            set { _role = value; }
        }
    }
}
