/*
 * WPF user control wrapping an inner button named bt, whose click is forwarded to one stored
 * handler with this control as sender. It holds lookup settings (command, search mode, filter,
 * extension, target object and property, tagged object) that are only stored here for the handler
 * to read. BasePath is a dependency property, so it can be data-bound.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for LookupButton.xaml
    /// </summary>
    public partial class LookupButton : UserControl
    {
        /// <summary>
        /// Registered with OnBasePathChanged as change callback, which is empty, so a new BasePath
        /// is only stored.
        /// </summary>
        public static readonly DependencyProperty BasePathProperty =
       DependencyProperty.Register("BasePath", typeof(string),
         typeof(LookupButton), new PropertyMetadata(OnBasePathChanged));


        /// <summary>
        /// Set through setClickHander, which overwrites it, so only one handler is ever called.
        /// </summary>
        public event EventHandler btnClickHandler;

        public string BasePath
        {
            get { return (string)GetValue(BasePathProperty); }
            set { SetValue(BasePathProperty, value); }
        }

        /// <summary>
        /// String values for SearchMode; the constructor starts it at FOLDER.
        /// </summary>
        public const string FOLDER = "FOLDER";
        public const string FILE = "FILE";
        public const string FILEORFOLDER = "FILEORFOLDER";
        public const string EMULATOR = "EMULATOR";
        public const string SYSTEM = "SYSTEM";
        public const string MODULE = "MODULE";
        public const string GAME = "GAME";

        public string Command { get; set; }

        public string TargetObject { get; set; }
        public string TargetProperty { get; set; }

        public string SearchMode { get; set; }
        public string DefaultFilter { get; set; }
        public string DefaultExtension { get; set; }
        public bool FileNameOnly { get; set; }
        public bool ShowExtension { get; set; }
        public object taggedObject { get; set; }
        
        public void setClickHander(EventHandler evt)
        {
            btnClickHandler = evt;
        }

        /// <summary>
        /// Sizes the inner button, not this control itself.
        /// </summary>
        public double HeightX { get { return bt.Height; } set { bt.Height = value; } }
        public double WidthX { get { return bt.Width; } set { bt.Width = value; } }

        /// <summary>
        /// Chains to the other constructor with an empty Command, so SearchMode starts at FOLDER
        /// here too.
        /// </summary>
        public LookupButton() : this("")
        {
            ShowExtension = true;
        }
        /// <summary>
        /// Defaults are set before InitializeComponent, so they are in place before the XAML is
        /// loaded.
        /// </summary>
        public LookupButton(string Command)
        {
            this.Command = Command;
            SearchMode = FOLDER;
            ShowExtension = true;
            InitializeComponent();
        }        

        public void btn_Click(object sender, RoutedEventArgs e)
        {
            // The sender passed on is this control, not the inner button, so the handler can read
            // its lookup settings.
            if ( btnClickHandler != null)
                btnClickHandler(this, e);
        }

        private static void OnBasePathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
        }
    }
}
