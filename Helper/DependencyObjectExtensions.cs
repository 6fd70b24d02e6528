/*
 * Extension helpers for walking the WPF visual tree. FindAncestor climbs upward through
 * VisualTreeHelper.GetParent to the nearest ancestor of a given type. The other two searches go
 * downward, depth-first, to the first descendant of a type, and FindVisualChildByName also matches
 * on Name. Each search returns null when nothing matches.
 */
using System.Windows;
using System.Windows.Media;

namespace Helper
{
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Helper for simplifying tree traversal.  This can be easily expanded and added to via 
        /// suggestions by looking at http://www.codeproject.com/KB/WPF/VisualTreeTraversal.aspx
        /// </summary>
        public static T FindAncestor<T>(this DependencyObject obj) where T : DependencyObject
        {
            // The generic overload delegates to the Type-based one.
            var parent = obj.FindAncestor(typeof(T));
            return parent as T;
        }

        /// <summary>
        /// Another way to go about finding an element
        /// </summary>
        public static DependencyObject FindAncestor(this DependencyObject obj, System.Type ancestorType)
        {
            var parent = VisualTreeHelper.GetParent(obj);
            // The walk starts at the parent, so obj itself is never returned; IsAssignableFrom
            // also accepts subclasses, and the loop ends with null at the root.
            while (parent != null && !ancestorType.IsAssignableFrom(parent.GetType()))
                parent = VisualTreeHelper.GetParent(parent);
            return parent;
        }

        public static ChildType FindVisualChild<ChildType>(DependencyObject obj) where ChildType : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                // A matching child is returned without searching inside it; otherwise its whole
                // subtree is searched before the next sibling, so the first match in pre-order
                // wins.
                if (child != null && child is ChildType)
                    return child as ChildType;
                else
                {
                    var childOfChild = FindVisualChild<ChildType>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            return null;
        }

        /// <summary> 查找指定名称的可视孩子结点 </summary>
        /// <typeparam name="ChildType">孩子结点的类型</typeparam> 
        /// <param name="obj">要查找的孩子结点的父级</param> 
        /// <param name="name">查找的可视孩子结点的名称</param> 
        public static ChildType FindVisualChildByName<ChildType>(this FrameworkElement obj, string name) where ChildType : FrameworkElement
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                // Children that are not FrameworkElement become null here and are skipped,
                // together with everything below them.
                var child = VisualTreeHelper.GetChild(obj, i) as FrameworkElement;

                if (child != null)
                {
                    // A child with the right name but the wrong type still has its own subtree
                    // searched.
                    if (child is ChildType && child.Name == name)
                        return child as ChildType;
                    else
                    {
                        ChildType childOfChild = FindVisualChildByName<ChildType>(child, name);
                        if (childOfChild != null)
                        {
                            return childOfChild;
                        }
                    }
                }
            }
            return null;
        }
    }
}
