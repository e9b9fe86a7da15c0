using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;

namespace RocketLauncher.UI.Controls.SplitButton
{
    /// <summary>
    /// Interaction logic for SplitButton.xaml
    /// A button with a drop-down part. The main part runs Command as a normal button does; the
    /// arrow opens the ContextMenu. Choosing a menu item stores its Tag in DefaultTag, so the main
    /// part repeats the last choice.
    /// </summary>
    public partial class SplitButton : Button
    {
        static SplitButton()
        {
            ContextMenuProperty.OverrideMetadata(typeof(SplitButton), new FrameworkPropertyMetadata(OnContextMenuChanged));
        }

        /// <summary>
        /// The Tag of the menu item chosen last (the value of an XmlAttribute tag), or the value
        /// given in XAML until a choice is made.
        /// </summary>
        public string DefaultTag { get; set; }

        public SplitButton()
        {
            InitializeComponent();
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (isInDropDownPart(e.OriginalSource as DependencyObject))
            {
                // Handled here, so the button does not click and the command does not run.
                e.Handled = true;
                if (ContextMenu != null)
                {
                    ContextMenu.PlacementTarget = this;
                    ContextMenu.Placement = PlacementMode.Bottom;
                    ContextMenu.IsOpen = true;
                }
                return;
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }

        private bool isInDropDownPart(DependencyObject element)
        {
            while (element != null && element != this)
            {
                FrameworkElement fe = element as FrameworkElement;
                if (fe != null && fe.Name == "PART_DropDown")
                    return true;
                element = (element is Visual) ? VisualTreeHelper.GetParent(element) : null;
            }
            return false;
        }

        private static void OnContextMenuChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            SplitButton button = (SplitButton)sender;
            ContextMenu oldMenu = ea.OldValue as ContextMenu;
            ContextMenu newMenu = ea.NewValue as ContextMenu;
            if (oldMenu != null)
                oldMenu.RemoveHandler(MenuItem.ClickEvent, new RoutedEventHandler(button.OnMenuItemClick));
            if (newMenu != null)
                newMenu.AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(button.OnMenuItemClick));
        }

        private void OnMenuItemClick(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = e.OriginalSource as MenuItem;
            if (menuItem != null && menuItem.Tag != null)
            {
                XmlAttribute xmlattribute = menuItem.Tag as XmlAttribute;
                DefaultTag = (xmlattribute != null) ? xmlattribute.Value : menuItem.Tag.ToString();
            }
        }
    }
}
