using System.Windows;
using System.Windows.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Wizard.ViewModel;

namespace RocketLauncher.UI.Wizard.View
{
	/// <summary> 
	/// Interaction logic for CreateSystemEmulatorView.xaml 
	/// </summary>
	
	public partial class CreateSystemEmulatorView : UserControl
	{
		public CreateSystemEmulatorView()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Picks an existing emulator. The new system has no emulators of its own yet, so only the
        /// global ones are listed. A previously created new emulator is dropped.
        /// </summary>
        private void SelectEmulator(object sender, RoutedEventArgs e)
        {
            Emulator emu = BaseWindow.instance.findEmulator(false, true);
            if (emu != null)
            {
                CreateSystemEmulatorViewModel viewModel = (DataContext as CreateSystemEmulatorViewModel);
                viewModel.newEmulator = null;
                viewModel.selectedEmulatorName = emu.name;
                viewModel.selectedEmulatorExtensions = emu.rom_extensions;
            }
        }

        /// <summary>
        /// Defines a new emulator, created with the system when the wizard finishes. The name is
        /// set before newEmulator so the duplicate check runs on the new name.
        /// </summary>
        private void NewEmulator(object sender, RoutedEventArgs e)
        {
            Emulator emu = BaseWindow.instance.CreateNewEmulator();
            if (emu != null)
            {
                CreateSystemEmulatorViewModel viewModel = (DataContext as CreateSystemEmulatorViewModel);
                viewModel.selectedEmulatorName = emu.name;
                viewModel.selectedEmulatorExtensions = emu.rom_extensions;
                viewModel.newEmulator = emu;
            }
        }
    }
}
