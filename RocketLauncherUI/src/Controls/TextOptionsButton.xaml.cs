/*
 * Wraps a button named bt in a user control that forwards its click to one caller-supplied handler
 * and exposes the button's size as HeightX and WidthX. TargetObject and TargetProperty are plain
 * strings kept on the control for whoever handles the click.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for TextOptionsButton.xaml
    /// </summary>
    public partial class TextOptionsButton : UserControl
    {
        public event EventHandler btnClickHandler;
        private string targetObject;
        private string targetProperty;

        public string TargetObject { get => targetObject; set => targetObject = value; }
        public string TargetProperty { get => targetProperty; set => targetProperty = value; }

        public TextOptionsButton()
        {
            InitializeComponent();
        }

        public void setClickHander(EventHandler evt)
        {
            // Assignment replaces any handler already attached, so only one handler is held at a
            // time.
            this.btnClickHandler = evt;
        }

        public double HeightX
        {
            get
            {
                return bt.Height;
            }
            set
            {
                bt.Height = value;
            }
        }

        public double WidthX
        {
            get
            {
                return bt.Width;
            }
            set
            {
                bt.Width = value;
            }
        }

        protected void btn_Click(object sender, RoutedEventArgs e)
        {
            // With no handler set, clicks are ignored; the control itself is passed as sender so
            // the handler can read its target fields.
            if (btnClickHandler != null)
            {
                btnClickHandler(this, e);
            }
        }
    }
}
