using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RocketLauncher.UI.Util
{
    public static class UIHelper
    {
        /// <summary>
        /// Walks up through GetParentObject until an ancestor of type T is found. Returns null at
        /// the top of the tree, and the child itself is never returned.
        /// </summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject

        {
            // get parent item
            DependencyObject parentObject = child.GetParentObject();

            // we've reached the end of the tree
            if (parentObject == null)
                return null;

            // check if the parent matches the type we're looking for
            if (parentObject is T parent)
                return parent;

            return TryFindParent<T>(parentObject);
        }

        /// <summary>
        /// Uses the logical parent first and falls back to the visual parent. Elements inside
        /// templates have no logical parent, so the visual tree is used for them.
        /// </summary>
        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if (child == null)
                return null;

            // handle content elements separately
            if (child is ContentElement contentElement)
            {
                // ContentElement is not a Visual, so VisualTreeHelper can't be used here. When
                // there is no parent, the result is null.
                DependencyObject parent = ContentOperations.GetParent(contentElement);

                if (parent != null)
                    return parent;
                else if (contentElement is FrameworkContentElement fce)
                    return fce.Parent;

                return null;
            }

            // also try searching for parent in framework elements (such as DockPanel, etc)
            if (child is FrameworkElement fe)
            {
                DependencyObject parent = fe.Parent;
                if (parent != null)
                    return parent;
            }

            //  if it's not a ContentElement/FrameworkElement, rely on the visual tree
            return VisualTreeHelper.GetParent(child);
        }


        /// <summary>
        /// Given a point and a reference, return the element that is under the point
        /// </summary>
        /// <typeparam name="T">The Type of Element that we want to have returned</typeparam>
        /// <param name="reference">The reference to use for getting the point</param>
        /// <param name="point">The point to get the elements under</param>
        /// <returns>The element requested or null</returns>
        public static T TryFindFromPoint<T>(UIElement reference, Point point) where T : DependencyObject
        {
            // InputHitTest returns the innermost element that was hit, often a template part, so
            // the search walks up from it.
            DependencyObject element = reference.InputHitTest(point) as DependencyObject;

            if (element == null)
                return null;
            else if (element is T)
                return (T)element;
            else
                return TryFindParent<T>(element);
        }

        /// <summary>
        /// Lazy, depth-first and starting with obj itself. Only exact type matches are returned,
        /// not subclasses.
        /// </summary>
        public static IEnumerable<DependencyObject> FindInVisualTreeDown(DependencyObject obj, System.Type type)
        {
            if (obj != null)
            {
                if (obj.GetType() == type)
                {
                    yield return obj;
                }

                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    foreach (var child in FindInVisualTreeDown(VisualTreeHelper.GetChild(obj, i), type))
                    {
                        if (child != null)
                        {
                            yield return child;
                        }
                    }
                }
            }
        }
    }
}
