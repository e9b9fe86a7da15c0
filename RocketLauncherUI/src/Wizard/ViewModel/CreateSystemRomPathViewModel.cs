/*
 * Wizard page for editing the new system's rom paths. It exposes the shared list for binding and
 * forwards add, update and delete to NewGameSystem; the database page reads the same list to
 * decide whether generation is possible.
 */
using System;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Wizard.ViewModel
{
    public class CreateSystemRomPathViewModel : MainWizardPageViewModelBase
    {
       
        #region Constructor
        public CreateSystemRomPathViewModel(NewGameSystem data)
            : base(data)
        {
        }

        #endregion

        public override string DisplayName
        {
            get { return RocketLauncher.UI.Resources.Strings.NewSystem_RomPath; }
        }

        public NewGameSystem Data { get { return (NewGameSystem)base.Data; } }

        #region Properties

        public ObservableCollection<RomPath> RomPaths
        {
            get { return Data.rom_paths_obj; }
            // The setter is empty, so the list itself cannot be replaced; changes go through the
            // methods below.
            private set
            {
            }
        }

        #endregion
        #region Public Methods

        internal override Boolean IsValid()
        {
            return true;
        }

        public void AddRomPath(String path)
        {
            Data.AddRomPath(path);
        }

        /// <summary>
        /// Entries are identified by their current path string, not by object.
        /// </summary>
        public void UpdateRomPath(RomPath rompath, String newRomPath)
        {
            Data.UpdateRomPath(rompath.path, newRomPath);
        }
        
        public void DeleteRomPath(RomPath rompath)
        {
            Data.DeleteRomPath(rompath.path);
        }

        #endregion
    }

}
