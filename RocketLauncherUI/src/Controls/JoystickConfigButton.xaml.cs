/*
 * Forwards a button click to one handler supplied by the caller, passing this control as the
 * sender. TargetObject, TargetProperty and ExitProperty are plain values that the control stores
 * for callers and never reads itself.
 */
using System.Windows.Controls;
using System.Windows;
using System;
using Microsoft.Win32;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for JoystickConfigButton.xaml
    /// </summary>
    public partial class JoystickConfigButton : UserControl
    {
        #region Events

        public event EventHandler btnClickHandler;
        
        #endregion

        #region Properties

        private string _TargetObject;
        public string TargetObject
        {
            get { return _TargetObject; }
            set { _TargetObject = value; }
        }

        private string _TargetProperty;
        public string TargetProperty
        {
            get { return _TargetProperty; }
            set { _TargetProperty = value; }
        }

        private bool _ExitProperty;
        public bool ExitProperty
        {
            get { return _ExitProperty; }
            set { _ExitProperty = value; }
        }

        #endregion

        #region Constructore

        public JoystickConfigButton()
        {
            InitializeComponent();
        }

        #endregion                

        /// <summary>
        /// Assigns the event field instead of adding to it, so it drops any handlers attached
        /// earlier, including those added with +=.
        /// </summary>
        public void setClickHander(EventHandler evt)
        {
            btnClickHandler = evt;
        }

        protected void btn_Click(object sender, RoutedEventArgs e)
        {
            // With no handler set, a click does nothing.
            if (btnClickHandler != null)
            {
                // The sender is this control, not the inner button, so the handler can read the
                // target properties above from it.
                btnClickHandler(this, e);
            }
        }
    }
}
