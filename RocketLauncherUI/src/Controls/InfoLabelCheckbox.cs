/*
 * Combines an info label and a checkbox into one control. Tooltip text passes straight through to
 * the label, and the checkbox and its caption are exposed as properties.
 */
using System.Windows;
using System.Windows.Controls;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    // Represents an information label with a checkbox
    /// </summary>
    public partial class InfoLabelCheckbox : UserControl
    {
        public string TooltipBodyText
        {
            get
            {
                return this.lbl.TooltipBodyText;
            }
            set
            {
                this.lbl.TooltipBodyText = value;
            }
        }

        public string CheckboxText
        {
            get
            {
                // The getter reads back whatever object Content holds as text, and throws if
                // Content has been set to null.
                return this.chk.Content.ToString();
            }
            set
            {
                this.chk.Content = value;
            }
        }

        public CheckBox checkbox
        {
            get
            {
                return this.chk;
            }
            set
            {
                // This setter only repoints the field. The checkbox already placed in the
                // control's layout stays where it is.
                this.chk = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public InfoLabelCheckbox()
        {
            this.InitializeComponent();
        }
    }
}
