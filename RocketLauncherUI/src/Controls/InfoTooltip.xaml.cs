using System.Windows.Controls;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for InfoTooltip.xaml
    /// Body of the help tooltips: a bold header line above the help text.
    /// </summary>
    public partial class InfoTooltip : UserControl
    {
        public string HeaderText
        {
            get { return txtHeader.Text; }
            set { txtHeader.Text = value; }
        }

        public string BodyText
        {
            get { return txtBody.Text; }
            set { txtBody.Text = value; }
        }

        public InfoTooltip()
        {
            InitializeComponent();
        }
    }
}
