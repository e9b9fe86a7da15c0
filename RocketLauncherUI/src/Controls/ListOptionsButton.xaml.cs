/*
 * WPF user control wrapping an inner button named bt, whose click is forwarded to one handler
 * stored through setClickHander, with this control as sender. The target and static-list
 * properties are only stored here, for handlers to read off the sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for ListOptionsButton.xaml
    /// </summary>
    public partial class ListOptionsButton : UserControl
    {
        public event EventHandler btnClickHandler;

        public string TargetObject { get; set; }
        public string TargetProperty { get; set; }

        public bool StaticList { get; set; }
        public string StaticListItems { get; set; }

        public void setClickHander(EventHandler evt)
        {
            // Plain assignment, so a later call replaces the earlier handler rather than adding a
            // second one.
            btnClickHandler = evt;
        }

        /// <summary>
        /// Sizes the inner button, not this control itself.
        /// </summary>
        public double HeightX { get { return bt.Height; } set { bt.Height = value; } }
        public double WidthX { get { return bt.Width; } set { bt.Width = value; } }
        
        public ListOptionsButton()
        {
            InitializeComponent();            
        }

        protected void btn_Click(object sender, RoutedEventArgs e)
        {
            // With no handler stored, a click does nothing.
            if ( btnClickHandler != null)
                btnClickHandler(this, e);
        }
    }
}
