using System.Windows;
using System.Windows.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Wizard.ViewModel;

namespace RocketLauncher.UI.Wizard.View
{
	/// <summary> 
	/// Interaction logic for CreateSystemRomPathView.xaml 
	/// </summary>
	
	public partial class CreateSystemRomPathView : UserControl
	{
		public CreateSystemRomPathView()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Folders are browsed from the RocketLauncher folder and stored relative to it when
        /// relative paths are on, as on the Emulators tab.
        /// </summary>
        private void AddRomPath(object sender, RoutedEventArgs e)
        {
            string path = BaseWindow.findFolder(BaseWindow.RLUIini.rlfolder, BaseWindow.RLUIini.rlfolder, BaseWindow.RLUIini.userelativepaths);
            if (path != null)
            {
                (DataContext as CreateSystemRomPathViewModel).AddRomPath(path);
            }
        }

        private void EditRomPath(object sender, RoutedEventArgs e)
        {
            RomPath rompath = lstRomPaths.SelectedItem as RomPath;
            if (rompath != null)
            {
                string path = BaseWindow.findFolder(rompath.path, BaseWindow.RLUIini.rlfolder, BaseWindow.RLUIini.userelativepaths);
                if (path != null)
                {
                    (DataContext as CreateSystemRomPathViewModel).UpdateRomPath(rompath, path);
                    // The template was chosen for the old path; pick it again for the new one.
                    lstRomPaths.Items.Refresh();
                }
            }
        }

        private void DeleteRomPath(object sender, RoutedEventArgs e)
        {
            RomPath rompath = lstRomPaths.SelectedItem as RomPath;
            if (rompath != null)
            {
                (DataContext as CreateSystemRomPathViewModel).DeleteRomPath(rompath);
            }
        }
    }
}
