/*
 * Adds to the main window a helper that walks the WPF visual tree depth-first and lazily yields
 * every descendant of a requested type.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using RocketLauncher.UI.Util;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using log4net;
using System.Reflection;
using System.Windows.Controls.Primitives;
using RocketLauncher.UI.Controls;
using System.Windows.Forms;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for BaseWindow.xaml
    /// </summary>
    public partial class BaseWindow : Window, INotifyPropertyChanged, PopupListener
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Keeps track if we already launched RocketLauncher in this session or not
        private static bool RLlaunched = false;

        /// <summary>
        /// Order is pre-order: a child is yielded before its own descendants, then the next sibling
        /// follows. A null root yields nothing, and the root itself is never returned even when it
        /// is a T.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    // Recursing into every child, matching or not, finds matches nested inside
                    // containers of other types. Each level adds one nested iterator, so deep
                    // trees cost more per yielded item.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
    }
}
