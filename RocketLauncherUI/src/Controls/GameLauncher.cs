/*
 * Launches a game for the given system when the control's launch action fires. A modal lookup form
 * picks the game first unless the launch-previous box is checked and a name is already held. The
 * chosen name is kept in a field for the next launch.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using log4net;

namespace RocketLauncher.UI.Controls
{
	public partial class GameLauncher : UserControl
	{
        private String lastGameName;
        private String system;
        private ObservableCollection<GameXml> gamesList;

		public GameLauncher(String system, ref String lastGameName, ObservableCollection<GameXml> gamesList)
		{
            this.system = system;
            // The field gets its own copy of the string reference, so names picked later in
            // LaunchGame change only this field and not the caller's variable.
            this.lastGameName = lastGameName;
            this.gamesList = gamesList;

			this.InitializeComponent();
		}

        private void LaunchGame(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate box (null) does not equal false
            // and is treated like a checked box.
            if(this.chkLaunchPrevious.IsChecked == false || lastGameName == null)
            {
                GameLookupForm lookupForm = new GameLookupForm(this.gamesList);
                lookupForm.Owner = Window.GetWindow(this);
                lookupForm.ShowDialog();
                if (!lookupForm.cancelled)
                {
                    GameXml gameXml = lookupForm.selected_gameXML;
                    if (gameXml != null && gameXml.name.Length > 0)
                    {
                        this.lastGameName = gameXml.name;
                    }
                }
            }

            // A cancelled lookup or an empty pick still launches the previously held name, if
            // there is one.
            if(lastGameName != null && lastGameName.Length > 0)
            {
                BaseWindow.launchGame(this.system, this.lastGameName, null);
            }
        }
	}
}
