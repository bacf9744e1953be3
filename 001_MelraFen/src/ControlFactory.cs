/*
 * Keeps one static table that maps names to actions. One window can register handlers there, and
 * other code can invoke them by name without holding a reference to that window. It also offers a
 * depth-first search of the WPF visual tree.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MelraFen
{
    /// <summary>
    /// 控件工厂：主窗体按名称登记操作（AddPage、SetStatus、ShowStatus、HidStatus），页面按名称调用
    /// </summary>
    public static class ControlFactory
    {
        private static Dictionary<string, Action<object[]>> _controls = new Dictionary<string, Action<object[]>>();

        /// <summary>
        /// 登记操作，同名的后登记者覆盖先登记者
        /// </summary>
        public static void AddControl(string name, Action<object[]> action)
        {
            // The indexer adds or replaces, so registering a name twice keeps only the latest
            // action and never throws.
            _controls[name] = action;
        }

        /// <summary>
        /// 调用已登记的操作，未登记的名称不做任何事
        /// </summary>
        public static void GetControl(string name, params object[] obj)
        {
            Action<object[]> action;
            if (_controls.TryGetValue(name, out action))
            {
                // The params array reaches the action as one object[], so the action must read its
                // arguments in the order the caller passes them.
                action(obj);
            }
        }

        /// <summary>
        /// 在可视树中深度优先查找第一个T类型的子元素（含自身），找不到返回null
        /// </summary>
        public static T GetVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
                return null;
            if (parent is T)
                return (T)parent;
            // Children are searched in index order, and each subtree is searched fully before the
            // next sibling. The first match in that order wins, which is not necessarily the one
            // nearest the parent.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                T child = GetVisualChild<T>(VisualTreeHelper.GetChild(parent, i));
                if (child != null)
                    return child;
            }
            return null;
        }
    }
}
