using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Ini;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for FrontendsPanel.xaml
    /// Lists the frontends of Settings\Frontends.ini (BaseWindow.frontendsini) and adds, edits,
    /// deletes and activates them. Making a frontend active switches the database plugin, and the
    /// systems list and window title are reloaded for it.
    /// </summary>
    public partial class FrontendsPanel : UserControl
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The panel is created by the main window's InitializeComponent, after
        /// BaseWindow.frontendsini is loaded.
        /// </summary>
        public FrontendsPanel()
        {
            this.DataContext = frontendIni;
            InitializeComponent();
        }

        private FrontendIni frontendIni
        {
            get { return BaseWindow.frontendsini; }
        }

        /// <summary>
        /// The frontend selected on the grid, or null with a warning when there is none.
        /// </summary>
        private Frontend getSelectedFrontend()
        {
            if (grdFrontends.SelectedItems != null && grdFrontends.SelectedItems.Count == 1 && grdFrontends.SelectedItem is Frontend)
            {
                return (Frontend)grdFrontends.SelectedItem;
            }
            MessageBox.Show("No Frontend selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
            return null;
        }

        private void AddFrontend(object sender, RoutedEventArgs e)
        {
            Frontend frontend = new Frontend("", "", "Auto", "Default");
            FrontendForm form = new FrontendForm(frontend, BaseWindow.RLUIini.rlfolder, BaseWindow.RLUIini.userelativepaths, true);
            form.Owner = Window.GetWindow(this);
            form.ShowDialog();
            if (!form.cancelled)
            {
                try
                {
                    frontendIni.AddFrontend(frontend);
                }
                catch (Exception ex)
                {
                    // A frontend with the same name already exists; nothing was added.
                    logger.Error("Couldn't add frontend " + frontend.name, ex);
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// The form edits the frontend in place; its values are written back when it closes. An
        /// edited active frontend is activated again so its new path and plugin are used.
        /// </summary>
        private void EditFrontend(object sender, RoutedEventArgs e)
        {
            Frontend frontend = getSelectedFrontend();
            if (frontend != null)
            {
                FrontendForm form = new FrontendForm(frontend, BaseWindow.RLUIini.rlfolder, BaseWindow.RLUIini.userelativepaths, false);
                form.Owner = Window.GetWindow(this);
                form.ShowDialog();
                frontendIni.updateFrontendData(frontend);
                if (frontend.isActive)
                {
                    activate(frontend);
                }
            }
        }

        private void grdFrontends_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditFrontend(sender, e);
        }

        private void DeleteFrontend(object sender, RoutedEventArgs e)
        {
            Frontend frontend = getSelectedFrontend();
            if (frontend != null)
            {
                if (MessageBox.Show("Are you sure you want to delete the frontend " + frontend.name + "?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    frontendIni.DeleteFrontend(frontend);
                }
            }
        }

        private void ActivateFrontend(object sender, RoutedEventArgs e)
        {
            Frontend frontend = getSelectedFrontend();
            if (frontend != null)
            {
                activate(frontend);
            }
        }

        /// <summary>
        /// Switches the current database plugin to the frontend's, then reloads what depends on
        /// it: the plugin name of Plugins.ini, the artwork labels, the systems list and the title.
        /// </summary>
        private void activate(Frontend frontend)
        {
            try
            {
                frontendIni.activefrontend = frontend.name;
                frontendIni.UpdatePluginIniData();
                BaseWindow.instance.refreshSystemsList(true);
            }
            catch (Exception ex)
            {
                // No plugin matches the frontend; the active frontend is unchanged.
                logger.Error("Couldn't activate frontend " + frontend.name, ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
