using System;
using System.Windows;
using System.Windows.Controls;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for ArtworkListingButton.xaml
    /// Opens the artwork label editor for the value named by TargetObject and TargetProperty;
    /// artworkType tells which labels of the database plugin are edited.
    /// </summary>
    public partial class ArtworkListingButton : UserControl
    {
        public event EventHandler btnClickHandler;

        public string TargetObject { get; set; }
        public string TargetProperty { get; set; }

        public ArtworkType artworkType { get; set; }

        public ArtworkListingButton()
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
        /// Sender is this control, so the handler can read the target fields and artworkType.
        /// </summary>
        protected void btn_Click(object sender, RoutedEventArgs e)
        {
            if (btnClickHandler != null)
                btnClickHandler(this, e);
        }
    }
}
