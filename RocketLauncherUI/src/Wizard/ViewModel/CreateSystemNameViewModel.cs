/*
 * Wizard page for the new system's name and the chosen entry from systems_list, with an option to
 * clear old data, all stored in the shared NewGameSystem.
 */
using System;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Wizard.ViewModel
{
    public class CreateSystemNameViewModel : MainWizardPageViewModelBase
    {
        #region Constructor
        public CreateSystemNameViewModel(NewGameSystem data)
            : base(data)
        {
        }

        #endregion

        public override string DisplayName
        {
            get { return RocketLauncher.UI.Resources.Strings.NewSystem_Name; }
        }

        public NewGameSystem Data { get { return (NewGameSystem)base.Data; } }

        #region Properties

        public ObservableCollection<ComboBoxItemString> systems_list
        {
            get { return Data.systems_list; }
        }


        /// <summary>
        /// Only the name setter revalidates; the other selections here do not change ErrorMessage.
        /// </summary>
        public string systemName
        {
            get { return Data.systemName; }
            set
            {
                Data.systemName = value;
                detectErrors();
                OnPropertyChanged("systemName");
            }
        }

        public string selectedSystem
        {
            get { return Data.selectedSystem; }
            set
            {
                Data.selectedSystem = value;
                OnPropertyChanged("selectedSystem");
            }
        }
         

        public Boolean clearOldData
        {
            get { return Data.clearOldData; }
            set
            {
                Data.clearOldData = value; 
                OnPropertyChanged("clearOldData");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Uniqueness is decided by Data.validateSystemName, and any false result sets the single
        /// in-use message.
        /// </summary>
        private void detectErrors()
        {
            ErrorMessage = null;

            Boolean validName = Data.validateSystemName();

            if (!validName)
                ErrorMessage = "System Name is already in use";

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Both name and selected system must be non-blank to move on, and whitespace-only counts
        /// as blank. A name clash is not checked here but through ErrorMessage, which the wizard
        /// checks separately.
        /// </summary>
        internal override Boolean IsValid()
        {
            Boolean res = systemName != null && systemName.Trim().Length > 0 && selectedSystem != null && selectedSystem.Trim().Length > 0;
            return res;
        }

        #endregion
    }

}
