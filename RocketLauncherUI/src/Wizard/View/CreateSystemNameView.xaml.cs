using System.Windows.Controls;

namespace RocketLauncher.UI.Wizard.View
{
	/// <summary> 
	/// Interaction logic for CreateSystemNameView.xaml 
	/// </summary>
	
	public partial class CreateSystemNameView : UserControl
	{
		public CreateSystemNameView()
		{
			// systemName updates on each keystroke, so duplicate names are flagged while typing.
			InitializeComponent();
		}
    }
}
