/*
 * Wizard page where the user names a new emulator for the system and chooses whether it goes into
 * the system's own emulator file or into the global one. Each setter writes straight into the
 * shared NewGameSystem. For name, emulator and target choice it reruns detectErrors, so
 * ErrorMessage reflects whether an emulator with that name already exists in the target ini.
 * IsValid always allows moving on, leaving ErrorMessage to block the step.
 */
using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Wizard.ViewModel
{
    public class CreateSystemEmulatorViewModel : MainWizardPageViewModelBase
    {
        #region Constructor
        public CreateSystemEmulatorViewModel(NewGameSystem data)
            : base(data)
        {
        }

        #endregion

        public override string DisplayName
        {
            get { return RocketLauncher.UI.Resources.Strings.NewSystem_Emulator; }
        }

        public NewGameSystem Data { get { return (NewGameSystem)base.Data; } }

       
        #region Properties

        /// <summary>
        /// Changing the name revalidates, since the duplicate check looks the emulator up by this
        /// name.
        /// </summary>
        public string selectedEmulatorName
        {
            get { return Data.selectedEmulatorName; }
            set
            {
                Data.selectedEmulatorName = value;
                detectErrors();
                OnPropertyChanged("selectedEmulatorName");
            }
        }

        /// <summary>
        /// Unlike the other setters this one does not revalidate, because extensions play no part
        /// in the duplicate check.
        /// </summary>
        public string selectedEmulatorExtensions
        {
            get { return Data.selectedEmulatorExtensions; }
            set
            {
                Data.selectedEmulatorExtensions = value;
                OnPropertyChanged("selectedEmulatorExtensions");
            }
        }

        public Emulator newEmulator
        {
            get { return Data.newEmulator; }
            set
            {
                Data.newEmulator = value;
                detectErrors();
                OnPropertyChanged("newEmulator");
            }
        }

        /// <summary>
        /// Switching target revalidates, as it changes which ini file is searched.
        /// </summary>
        public Boolean addEmulatorToSystem
        {
            get { return Data.addEmulatorToSystem; }
            set
            {
                Data.addEmulatorToSystem = value;
                detectErrors();
                OnPropertyChanged("addEmulatorToSystem");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks nothing while no new emulator is set or the target file is missing. Otherwise it
        /// reads the emulators from the settings folder under the system name, or under GLOBAL for
        /// the shared file, and reports an error if one with the selected name is found.
        /// </summary>
        private void detectErrors()
        {
            ErrorMessage = null;
          
            //In all cases (if user wantss or not to add the emulator to the system)
            //we check that it does not exist in global emulators list, as it will be created there anyway
            if (Data.newEmulator != null)
            {
                // With addEmulatorToSystem, the file is settings_folder + "\" + systemName +
                // "\Emulators.ini". Otherwise it is settings_folder + "\Global Emulators.ini".
                // systemName comes from the name page.
                string fileName = (Data.addEmulatorToSystem == true ? "\\" + Data.systemName + "\\Emulators.ini" : "\\Global Emulators.ini");

                string file = BaseWindow.settings_folder + fileName;
                
                if (System.IO.File.Exists(file))
                {
                    string system = (Data.addEmulatorToSystem == true ? Data.systemName : "GLOBAL");
                    EmulatorIni ini = new EmulatorIni(BaseWindow.settings_folder);
                    ini.systemname = system;

                    Emulator emulator = ini.GetEmulator(Data.selectedEmulatorName);
                    if (emulator!=null)
                    {
                        ErrorMessage = "Newly created Emulator named " + Data.selectedEmulatorName + " already exists in " + file + "";
                    }
                }
     
            }
        }
   
    
        #endregion
        
        #region Public Methods

        internal override Boolean IsValid()
        {
            return true;
        }

        #endregion
    }

}
