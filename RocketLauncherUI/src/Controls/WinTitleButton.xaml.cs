/*
 * Provides a button control that forwards clicks to one caller-supplied handler, with the control
 * as sender, and exposes the inner button's size as HeightX and WidthX. On construction it writes
 * the embedded ActiveWindowsGrabber resource to the temp directory as an .ahk file and wraps that
 * file in an AhkScriptLauncher. Callers reach the launcher through scriptLauncher and can attach
 * any object through taggedObject.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.IO;
using RocketLauncher;
using RocketLauncher.UI;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Forms;
using System.ServiceModel;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for WinTitleButton.xaml
    /// </summary>
    public partial class WinTitleButton : System.Windows.Controls.UserControl
    {
        public event EventHandler btnClickHandler;
        private string targetObject;
        private string targetProperty;
        private object taggedObjectValue;
        private AhkScriptLauncher scriptLauncherValue;

        public string TargetObject { get => targetObject; set => targetObject = value; }
        public string TargetProperty { get => targetProperty; set => targetProperty = value; }
        public object taggedObject { get => taggedObjectValue; set => taggedObjectValue = value; }
        public AhkScriptLauncher scriptLauncher { get => scriptLauncherValue; private set => scriptLauncherValue = value; }

        public WinTitleButton()
        {
            // Runs before InitializeComponent, so scriptLauncher is already set, or null, by the
            // time the XAML content is built.
            initScriptLauncher();
            InitializeComponent();
        }

        private void initScriptLauncher()
        {
            String file = FileUtils.getTempDirectory() + "\\ActiveWindowsGrabber.ahk";
            byte[] b = global::RocketLauncher.Properties.Resources.ActiveWindowsGrabber;
            // FileMode.Create overwrites a file already at that path, so every new button rewrites
            // the same script file.
            FileStream f = new FileStream(file, FileMode.Create);
            f.Write(b, 0, b.Length);
            f.Flush();
            f.Close();

            // scriptLauncher is null when the file is absent after the write, so callers have to
            // check it before use.
            if (!File.Exists(file))
            {
                this.scriptLauncher = null;
            }
            else
            {
                this.scriptLauncher = new AhkScriptLauncher(file);
            }
        }

        public void setClickHander(EventHandler evt)
        {
            // Replaces any handler already set.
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
            // Without a handler, a click does nothing.
            if (btnClickHandler != null)
            {
                btnClickHandler(this, e);
            }
        }
    }
}
