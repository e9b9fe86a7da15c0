using System.Windows.Controls;

namespace RocketLauncher.UI.Wizard.View
{
	/// <summary> 
	/// Interaction logic for CreateSystemOverviewView.xaml 
	/// </summary>
	
	public partial class CreateSystemOverviewView : UserControl
	{
		public CreateSystemOverviewView()
		{
			// This page shows only the info panel and binds no fields.
			InitializeComponent();
		}
    }
}
