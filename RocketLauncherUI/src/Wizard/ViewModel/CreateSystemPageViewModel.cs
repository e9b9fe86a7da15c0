/*
 * Wizard for creating a new system: it builds the page sequence over one shared NewGameSystem and
 * marks it cancelled when the user cancels.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Wizard.ViewModel
{

    public class CreateSystemPageViewModel : MainWizardPageViewModel
    {
        #region Private Variables

        #endregion

        #region Constructors 


        public CreateSystemPageViewModel(NewGameSystem data): 
                base(data, "This will create a new system with the selected options, are you sure you want to continue?")
        {
        }

        public new NewGameSystem Data { get { return (NewGameSystem)base.Data; } } 

        #endregion

        internal override void CancelWizardRequested() 
        {
            Data.cancelled = true;
        }

        /// <summary>
        /// All pages share the same data object, so later pages see earlier choices. The database
        /// page is included only when the plugin can create or upload a system database, so the
        /// wizard has four or five pages, with the overview always last.
        /// </summary>
        internal override void CreatePages()
        {
            DatabasePlugin plugin = DatabasePluginManager.getCurrentDatabasePlugin();

            var pages = new List<MainWizardPageViewModelBase>();
            pages.Add(new CreateSystemNameViewModel(Data));
            pages.Add(new CreateSystemEmulatorViewModel(Data));
            pages.Add(new CreateSystemRomPathViewModel(Data));
            if (plugin.canCreateSystemDatabase() || plugin.canUploadSystemDatabase())
            {
                    pages.Add(new CreateSystemDatabaseViewModel(Data));
            }
            pages.Add(new CreateSystemOverviewViewModel(Data));
            _pages = new ReadOnlyCollection<MainWizardPageViewModelBase>(pages);
        }
    }
}
