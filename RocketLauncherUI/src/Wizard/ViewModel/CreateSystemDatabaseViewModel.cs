/*
 * Wizard page for choosing how a new system gets its database: none, generated from rom paths, or
 * uploaded from a file, depending on what the current database plugin supports. The option list is
 * built lazily on first read of DatabaseUploadTypes. Each option writes its selection into the
 * shared NewGameSystem through a property-changed handler, which also toggles the file-upload
 * controls and revalidates. initPage re-runs enableOptions each time the page is shown, so rom
 * paths added on earlier pages can enable generation. Errors are kept in ErrorMessage, which the
 * wizard checks before moving on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Wizard.ViewModel
{
    public class CreateSystemDatabaseViewModel : MainWizardPageViewModelBase
    {
        #region Private Variable

        /// <summary>
        /// Null until DatabaseUploadTypes is first read; enableOptions does nothing while it is
        /// null.
        /// </summary>
        private ReadOnlyCollection<OptionViewModel<DatabaseUploadType>> _databaseUploadTypes = null;
        private Boolean _fileUploadComponentVisible = false;

        #endregion

        #region Constructor
        public CreateSystemDatabaseViewModel(NewGameSystem data)
            : base(data)
        {
        }

        #endregion

        public override string DisplayName
        {
            get { return RocketLauncher.UI.Resources.Strings.NewSystem_DatabaseUpload; }
        }

        public NewGameSystem Data { get { return (NewGameSystem)base.Data; } }

        
        #region Properties

       /// <summary>
       /// Setting the filename revalidates at once, so an empty or missing file is reported before
       /// the user presses next.
       /// </summary>
       public string uploadedDatabaseFilename
        {
            get { return Data.uploadedDatabaseFilename; }
            set
            {
                Data.uploadedDatabaseFilename = value;

                detectErrors();
                OnPropertyChanged("uploadedDatabaseFilename");
            }
        }

        public Boolean fileUploadComponentVisible
        {
            get { return _fileUploadComponentVisible; }
            set
            {
                _fileUploadComponentVisible = value;
                OnPropertyChanged("fileUploadComponentVisible");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Clears the error first, then reports a problem only when file upload is selected: a
        /// blank or whitespace name gives the first message, and a path with no file on disk gives
        /// the second. Other upload types never set an error here.
        /// </summary>
        private void detectErrors()
        {
            ErrorMessage = null;

            if (Data.databaseUpload == DatabaseUploadType.UploadFile)
            {
                if (Data.uploadedDatabaseFilename == null  || 
                    (Data.uploadedDatabaseFilename.Trim().Length==0))
                {
                    ErrorMessage = "You didn't specify any database file to import";

                }
                else
                {
                    if (!File.Exists(Data.uploadedDatabaseFilename))
                    {
                        ErrorMessage = "File " + Data.uploadedDatabaseFilename + " doesn't exist";

                    }
                }
            }
        }
 
        #endregion

        #region Public Methods

        internal override Boolean IsValid()
        {
            return Data.databaseUpload != null;
        }

        /// <summary>
        /// Called by the wizard each time it moves onto this page.
        /// </summary>
        public override void initPage()
        {
            enableOptions();
        }

        #endregion
         
        #region RadioButton/MenuItem Handling

        /// <summary>
        /// Works on a copy of the rom paths, so adding the derived base rom path does not change
        /// the shared list. For example, if a relative base rom path resolves to Roms under the
        /// launcher folder and the system name is SNES, the added path ends in Roms\SNES, and that
        /// one entry is enough to enable the generated option. With no paths at all, generation is
        /// disabled and a selection of it falls back to no upload.
        /// </summary>
        private void enableOptions()
        {
            //We enable Database Options depending on rom paths already set
            if (_databaseUploadTypes != null && DatabasePluginManager.getCurrentDatabasePlugin().canCreateSystemDatabase())
            {
                OptionViewModel<DatabaseUploadType> optionNoUpload = null;
                ObservableCollection<RomPath> rom_paths_obj = new ObservableCollection<RomPath>(Data.rom_paths_obj);

                string baserompath = BaseWindow.generalRLini.baserompath;
                if (baserompath != null && baserompath.Trim().Length > 0)
                {
                    //A relative base rom path is added to the list of valid paths
                    if (FileUtils.isRelativePath(baserompath))
                    {
                        baserompath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, baserompath);
                        baserompath += "\\" + Data.systemName;

                        RomPath rPath = new RomPath(baserompath);
                        rom_paths_obj.Add(rPath);
                    }
                }

                foreach (OptionViewModel<DatabaseUploadType> btype in _databaseUploadTypes)
                {
                    // Keeps the no-upload option so it can be selected below;
                    // CreateDatabaseUploadTypes always puts it in the list, so it is found
                    // whenever this block runs.
                    if (btype.GetValue() == DatabaseUploadType.NoUpload)
                    {
                        optionNoUpload = btype;
                    } else
                        if (btype.GetValue() == DatabaseUploadType.Generated && rom_paths_obj.Count > 0)
                        {
                            btype.IsEnabled = true;
                        }
                }
                //If we cannot generate database (because rom path is empty)
                //we force "No Database" selection
                if (rom_paths_obj.Count == 0)
                {
                    foreach (OptionViewModel<DatabaseUploadType> btype in _databaseUploadTypes)
                    {
                        if (btype.GetValue() == DatabaseUploadType.Generated)
                        {
                            btype.IsEnabled = false;
                            if (btype.IsSelected)
                            {
                                optionNoUpload.IsSelected = true;
                            }
                            break;
                        }
                    }
                }
            }
        }
    
        public ReadOnlyCollection<OptionViewModel<DatabaseUploadType>> DatabaseUploadTypes
        {
            get
            {
                if (_databaseUploadTypes == null)
                    CreateDatabaseUploadTypes();

                return _databaseUploadTypes;
            }
        }

        /// <summary>
        /// Always offers no upload, then generated and file upload only if the plugin supports
        /// them. The option matching the current Data.databaseUpload starts selected, and each
        /// option is hooked before sorting so later selection changes reach
        /// OnBeanTypeOptionPropertyChanged. enableOptions runs last because it needs
        /// _databaseUploadTypes set.
        /// </summary>
        private void CreateDatabaseUploadTypes()
        {
            DatabasePlugin plugin  = DatabasePluginManager.getCurrentDatabasePlugin();
            
            List<OptionViewModel<DatabaseUploadType>> types = new List<OptionViewModel<DatabaseUploadType>>();

            types.Add(new OptionViewModel<DatabaseUploadType>(RocketLauncher.UI.Resources.Strings.DatabaseUpload_NoUpload, DatabaseUploadType.NoUpload));
            if (plugin.canCreateSystemDatabase())
            {
                types.Add(new OptionViewModel<DatabaseUploadType>(RocketLauncher.UI.Resources.Strings.DatabaseUpload_Generated, DatabaseUploadType.Generated));
            }
            if (plugin.canUploadSystemDatabase())
            {
                types.Add(new OptionViewModel<DatabaseUploadType>(RocketLauncher.UI.Resources.Strings.DatabaseUpload_FileUpload, DatabaseUploadType.UploadFile));
            }

            foreach (OptionViewModel<DatabaseUploadType> beanType in types)
            {
                if (beanType.GetValue()==Data.databaseUpload) beanType.IsSelected = true;
                beanType.PropertyChanged += OnBeanTypeOptionPropertyChanged;
            }

            types.Sort();
            _databaseUploadTypes = new ReadOnlyCollection<OptionViewModel<DatabaseUploadType>>(types);
            
            enableOptions();
        }

        /// <summary>
        /// Reacts only to an option becoming selected; deselection events are ignored. The file
        /// controls are shown only for file upload, and the visibility property is set only when it
        /// actually changes.
        /// </summary>
        void OnBeanTypeOptionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OptionViewModel<DatabaseUploadType> beanTypeItem = sender as OptionViewModel<DatabaseUploadType>;
            
            if (beanTypeItem.IsSelected)
            {
                Data.databaseUpload = beanTypeItem.GetValue();
                
                Boolean isDatabaseUploadFileVisible = (beanTypeItem.GetValue() == DatabaseUploadType.UploadFile);
                
                detectErrors();

                if (isDatabaseUploadFileVisible != fileUploadComponentVisible)
                {
                    fileUploadComponentVisible = isDatabaseUploadFileVisible;

                }
            }

        }
        #endregion
    }

}
