/*
 * Holds a RichTextBox, txtFlow, whose document callers can swap, plus two dependency properties,
 * ImageSource and InternalBorderBrush. The constructor gives InternalBorderBrush a default before
 * the markup loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for InfoPanel.xaml
    /// </summary>
    public partial class InfoPanel : UserControl
    {
        /// <summary>
        /// ImageSource is stored as a string, not an image object.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(string), typeof(InfoPanel), new UIPropertyMetadata(OnImageSourceChanged));
        public static readonly DependencyProperty InternalBorderBrushProperty = DependencyProperty.Register("InternalBorderBrush", typeof(Brush), typeof(InfoPanel), new UIPropertyMetadata(OnInternalBorderBrushPropertyChanged));

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public Brush InternalBorderBrush
        {
            get { return (Brush)GetValue(InternalBorderBrushProperty); }
            set { SetValue(InternalBorderBrushProperty, value); }
        }

        /// <summary>
        /// Gives callers direct access to the inner RichTextBox, txtFlow; the private setter is
        /// empty, so assigning to it inside the class has no effect.
        /// </summary>
        public RichTextBox rtxtBox
        {
            get
            {
                return txtFlow;
            }
            private set { }
        }

        public InfoPanel()
        {
            // Set before InitializeComponent so the brush already has a value while the markup
            // loads.
            InternalBorderBrush = Brushes.Black;
            InitializeComponent();
        }

        public void setFlowDoc(FlowDocument mcFlowDoc)
        {
            txtFlow.Document = mcFlowDoc;
            // Forces a layout pass straight away, so sizes reflect the new document before this
            // method returns.
            txtFlow.UpdateLayout();
        }

        /// <summary>
        /// Both change callbacks have empty bodies, so a change only stores the value that the
        /// property getters return.
        /// </summary>
        private static void OnImageSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
        }

        private static void OnInternalBorderBrushPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
        }
    }
}
