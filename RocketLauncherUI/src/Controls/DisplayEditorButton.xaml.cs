using System;
using System.Windows;
using System.Windows.Controls;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for DisplayEditorButton.xaml
    /// Opens the display (resolution) editor for the value named by TargetObject and
    /// TargetProperty.
    /// </summary>
    public partial class DisplayEditorButton : UserControl
    {
        public event EventHandler btnClickHandler;

        public string TargetObject { get; set; }
        public string TargetProperty { get; set; }

        /// <summary>
        /// True when the setting may be set to "use_global" on a system other than GLOBAL.
        /// </summary>
        public bool allowUseGlobal { get; set; }

        public DisplayEditorButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces any handler already attached rather than adding one.
        /// </summary>
        public void setClickHander(EventHandler evt)
        {
            btnClickHandler = evt;
        }

        /// <summary>
        /// Sender is this control, so the handler can read the target fields.
        /// </summary>
        protected void btn_Click(object sender, RoutedEventArgs e)
        {
            if (btnClickHandler != null)
                btnClickHandler(this, e);
        }
    }
}
