using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RocketLauncher.UI.Controls.SplitButton
{
    /// <summary>
    /// Interaction logic for DropDownButton.xaml
    /// A button whose click opens its ContextMenu below it.
    /// </summary>
    public partial class DropDownButton : Button
    {
        public DropDownButton()
        {
            InitializeComponent();
        }

        protected override void OnClick()
        {
            if (ContextMenu != null)
            {
                ContextMenu.PlacementTarget = this;
                ContextMenu.Placement = PlacementMode.Bottom;
                ContextMenu.IsOpen = true;
            }
            base.OnClick();
        }
    }
}
