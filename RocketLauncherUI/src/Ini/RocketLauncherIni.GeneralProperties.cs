/*
 * Exposes the global launcher settings as bindable string properties and keeps each one in step
 * with a key of the ini file handled by inif. It also exposes observable option lists that only
 * this class may replace. Apart from systemname, each setter ignores an unchanged value and,
 * except for exitemulatorkey, a null one. On a real change the setter stores the value, passes it
 * to IniWriteValue under a fixed section and key, and then raises PropertyChanged with the
 * property's own name. Changing systemname writes nothing; it notifies and then calls setFilename
 * and readIniValues, in that order, after the new name is stored. Values stay plain strings
 * throughout, with no parsing or range checks.
 */
using System.ComponentModel;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    /// <summary>
    /// Class that handles the global RocketLauncher Ini
    /// </summary>
    public partial class RocketLauncherIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Each option list wraps a backing field behind a private setter, so only this class can
        /// swap in a new collection. Swapping raises no PropertyChanged, so bindings learn of later
        /// edits only through the collection's own CollectionChanged events, not through this
        /// property.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> boolean_options
        {
            // Returns the stringList field. boolean_options is the only list here typed as plain
            // strings; every other list holds ComboBoxItemString entries.
            get { return stringList; }
            private set { stringList = value; }
        }

        /// <summary>
        /// The numbered backing fields follow declaration order, from comboList01 here to
        /// comboList32 at skipchecks_options. Keep that pairing intact when adding, removing or
        /// reordering lists.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> keymapper_options
        {
            // The getter hands out the live collection, not a copy, so a caller that adds or
            // removes items changes what every holder of this reference sees.
            get { return comboList01; }
            private set { comboList01 = value; }
        }

        /// <summary>
        /// Backed by comboList02.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> keymapper_ahk_method_options
        {
            get { return comboList02; }
            private set { comboList02 = value; }
        }

        /// <summary>
        /// Backed by comboList03; the name is used exactly as it stands by anything that refers to
        /// it by string.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> layer37ztype_options
        {
            get { return comboList03; }
            private set { comboList03 = value; }
        }

        /// <summary>
        /// Backed by comboList04.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> font_options
        {
            get { return comboList04; }
            private set { comboList04 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> mg_exiteffect_options
        {
            get { return comboList05; }
            private set { comboList05 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> mg_selectedeffect_options
        {
            get { return comboList06; }
            private set { comboList06 = value; }
        }

        /// <summary>
        /// Backed by comboList07. The layer alignment lists that follow use comboList08,
        /// comboList09 and comboList10 in the same order.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> layer1alignment_options
        {
            get { return comboList07; }
            private set { comboList07 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> layer2alignment_options
        {
            get { return comboList08; }
            private set { comboList08 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> layer3alignment_options
        {
            get { return comboList09; }
            private set { comboList09 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> layer3staticalignment_options
        {
            get { return comboList10; }
            private set { comboList10 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> layer4position_options
        {
            get { return comboList11; }
            private set { comboList11 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> layerinterpolation_options
        {
            get { return comboList12; }
            private set { comboList12 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> faderomtextplacement_options
        {
            get { return comboList13; }
            private set { comboList13 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> faderominfo_options
        {
            get { return comboList14; }
            private set { comboList14 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> fadestatsinfo_options
        {
            get { return comboList15; }
            private set { comboList15 = value; }
        }

        /// <summary>
        /// Backed by comboList16. This list and the rommappingdefaultmenulist string are separate
        /// members; storing a string there does not check it against these items.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> rommapping_defaultmenu_options
        {
            get { return comboList16; }
            private set { comboList16 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> restore_fe_on_exit_options
        {
            get { return comboList17; }
            private set { comboList17 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> hidecursor_options
        {
            get { return comboList18; }
            private set { comboList18 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> hidetaskbar_options
        {
            get { return comboList19; }
            private set { comboList19 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> fadeBar_options
        {
            get { return comboList20; }
            private set { comboList20 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> fadebar_window_options
        {
            get { return comboList21; }
            private set { comboList21 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> fade7z_progressmode_options
        {
            get { return comboList22; }
            private set { comboList22 = value; }
        }

        /// <summary>
        /// Backed by comboList23. Nothing here links it to the launchlock string, which accepts any
        /// non-null value.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> launchlock_options
        {
            get { return comboList23; }
            private set { comboList23 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> screenrotationangle_options
        {
            get { return comboList24; }
            private set { comboList24 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> moderotationangle_options
        {
            get { return comboList25; }
            private set { comboList25 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> fadeextractiontime_options
        {
            get { return comboList26; }
            private set { comboList26 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> servostikenabled_options
        {
            get { return comboList27; }
            private set { comboList27 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> servostikexitmode_options
        {
            get { return comboList28; }
            private set { comboList28 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> ledblinkyenabled_options
        {
            get { return comboList29; }
            private set { comboList29 = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> keyboardencoder_options
        {
            get { return comboList30; }
            private set { comboList30 = value; }
        }

        /// <summary>
        /// Backed by comboList31.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> shadernames_options
        {
            get { return comboList31; }
            private set { comboList31 = value; }
        }

        /// <summary>
        /// Backed by comboList32, the last numbered combo field. A new list should take the next
        /// unused field name rather than reuse one of these.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Util.ComboBoxItemString> skipchecks_options
        {
            get { return comboList32; }
            private set { comboList32 = value; }
        }

        /// <summary>
        /// Selects which system's ini the other properties belong to. The setter writes no key
        /// itself; a change instead re-targets and reloads the file.
        /// </summary>
        public string systemname
        {
            get { return _systemname; }
            set
            {
                // Null and an unchanged name are ignored, so reassigning the current system does
                // not reload. Example: changing from A to B stores B, raises systemname, then
                // calls setFilename and readIniValues. Setting B a second time does nothing. The
                // field is assigned first, so both calls see the new name.
                if (value != null && _systemname != value)
                {
                    // Sets the Value
                    _systemname = value;

                    // Update System Name
                    NotifyPropertyChanged("systemname");

                    // Update Filename
                    setFilename();

                    // Reads the ini values
                    readIniValues();
                }
            }
        }

        /// <summary>
        /// Written to Settings/Skipchecks, but only while a non-global system is selected.
        /// </summary>
        public string skipchecks
        {
            get { return _skipchecks; }
            set
            {
                // All three conditions must hold: a non-null value, a real change and a non-global
                // system. While isGlobalSystem() is true, the field keeps its old value,
                // IniWriteValue is not called and no PropertyChanged is raised.
                if (value != null && _skipchecks != value && !this.isGlobalSystem())
                {
                    // Sets the Value
                    _skipchecks = value;

                    // Ini Writefile
                    inif.IniWriteValue("Settings", "Skipchecks", this.skipchecks);

                    // Notify
                    NotifyPropertyChanged("skipchecks");
                }
            }
        }

        /// <summary>
        /// Written to Settings/Rom_Match_Extension.
        /// </summary>
        public string rommatchextension
        {
            get { return _rommatchextension; }
            set
            {
                // Null is dropped, and an unchanged value skips both the write and the event. The
                // write reads back this.rommatchextension, which already holds the new value
                // because the field is assigned first.
                if (value != null && _rommatchextension != value)
                {
                    // Sets the Value
                    _rommatchextension = value;

                    // Ini Writefile
                    inif.IniWriteValue("Settings", "Rom_Match_Extension", this.rommatchextension);

                    // Notify
                    NotifyPropertyChanged("rommatchextension");
                }
            }
        }

        /// <summary>
        /// Written to Settings/Block_Input.
        /// </summary>
        public string blockinput
        {
            get { return _blockinput; }
            set
            {
                // The value is stored exactly as given. Nothing checks it against the strings in
                // any option list, so whatever a caller assigns is passed on to the ini write.
                if (value != null && _blockinput != value)
                {
                    // Sets the Value
                    _blockinput = value;

                    // Ini Writefile
                    inif.IniWriteValue("Settings", "Block_Input", this.blockinput);

                    // Notify
                    NotifyPropertyChanged("blockinput");
                }
            }
        }

        /// <summary>
        /// Written to Settings/Error_Level_Reporting.
        /// </summary>
        public string errorlevelreporting
        {
            get { return _errorlevelreporting; }
            set
            {
                // IniWriteValue runs before NotifyPropertyChanged, so by the time PropertyChanged
                // handlers run, the write call has already been made with the new value.
                if (value != null && _errorlevelreporting != value)
                {
                    // Sets the Value
                    _errorlevelreporting = value;

                    // Ini Writefile
                    inif.IniWriteValue("Settings", "Error_Level_Reporting", this.errorlevelreporting);

                    // Notify
                    NotifyPropertyChanged("errorlevelreporting");
                }
            }
        }

        /// <summary>
        /// The property name and the ini key differ: launchlock maps to Settings/Lock_Launch.
        /// Search by key when tracing a value from the file back to this property.
        /// </summary>
        public string launchlock
        {
            get { return _launchlock; }
            set
            {
                // Only a real change writes. Assigning the current value again produces no write
                // and no event, so repeated assignments of one value cost nothing.
                if (value != null && _launchlock != value)
                {
                    // Sets the Value
                    _launchlock = value;

                    // Ini Writefile
                    inif.IniWriteValue("Settings", "Lock_Launch", this.launchlock);

                    // Notify
                    NotifyPropertyChanged("launchlock");
                }
            }
        }

        /// <summary>
        /// Written to Settings/Screen_Rotation_Angle.
        /// </summary>
        public string screenrotationangle
        {
            get { return _screenrotationangle; }
            set
            {
                // The angle stays a string, so the comparison is textual. Example: changing from
                // 90 to 090 counts as a change, stores 090 and writes it, although both read as
                // the same number.
                if (value != null && _screenrotationangle != value)
                {
                    // Sets the Value
                    _screenrotationangle = value;

                    // Ini Writefile
                    inif.IniWriteValue("Settings", "Screen_Rotation_Angle", this.screenrotationangle);

                    // Notify
                    NotifyPropertyChanged("screenrotationangle");
                }
            }
        }

        /// <summary>
        /// Written to Settings/Mode_Rotation_Angle.
        /// </summary>
        public string moderotationangle
        {
            get { return _moderotationangle; }
            set
            {
                // String inequality here is ordinal and case sensitive. Example: going from true
                // to True passes the guard, so the new casing is stored, written and announced.
                if (value != null && _moderotationangle != value)
                {
                    // Sets the Value
                    _moderotationangle = value;

                    // Ini Writefile
                    inif.IniWriteValue("Settings", "Mode_Rotation_Angle", this.moderotationangle);

                    // Notify
                    NotifyPropertyChanged("moderotationangle");
                }
            }
        }

        /// <summary>
        /// Written to Settings/Set_Resolution, the last key this class places in the Settings
        /// section.
        /// </summary>
        public string setresolution
        {
            get { return _setresolution; }
            set
            {
                // The resolution text is passed through unparsed; any non-null string that differs
                // from the current one is written as is.
                if (value != null && _setresolution != value)
                {
                    // Sets the Value
                    _setresolution = value;

                    // Ini Writefile
                    inif.IniWriteValue("Settings", "Set_Resolution", this.setresolution);

                    // Notify
                    NotifyPropertyChanged("setresolution");
                }
            }
        }

        /// <summary>
        /// Starts the Desktop section and is written to Desktop/Hide_Cursor.
        /// </summary>
        public string hidecursor
        {
            get { return _hidecursor; }
            set
            {
                // Worked example: with the field at false, assigning true stores true, calls
                // IniWriteValue with Desktop, Hide_Cursor and true, then raises hidecursor.
                // Assigning true again passes neither test, and assigning null is dropped.
                if (value != null && _hidecursor != value)
                {
                    // Sets the Value
                    _hidecursor = value;

                    // Ini Writefile
                    inif.IniWriteValue("Desktop", "Hide_Cursor", this.hidecursor);

                    // Notify
                    NotifyPropertyChanged("hidecursor");
                }
            }
        }

        /// <summary>
        /// Written to Desktop/Hide_Desktop.
        /// </summary>
        public string hidedesktop
        {
            get { return _hidedesktop; }
            set
            {
                // The notification name must match the property name exactly, because
                // PropertyChanged listeners match on that string; the same holds for every setter
                // here.
                if (value != null && _hidedesktop != value)
                {
                    // Sets the Value
                    _hidedesktop = value;

                    // Ini Writefile
                    inif.IniWriteValue("Desktop", "Hide_Desktop", this.hidedesktop);

                    // Notify
                    NotifyPropertyChanged("hidedesktop");
                }
            }
        }

        /// <summary>
        /// Written to Desktop/Hide_Taskbar.
        /// </summary>
        public string hidetaskbar
        {
            get { return _hidetaskbar; }
            set
            {
                if (value != null && _hidetaskbar != value)
                {
                    // Sets the Value
                    _hidetaskbar = value;

                    // Ini Writefile
                    inif.IniWriteValue("Desktop", "Hide_Taskbar", this.hidetaskbar);

                    // Notify
                    NotifyPropertyChanged("hidetaskbar");
                }
            }
        }

        /// <summary>
        /// Written to Desktop/Hide_Emu.
        /// </summary>
        public string hideemu
        {
            get { return _hideemu; }
            set
            {
                if (value != null && _hideemu != value)
                {
                    // Sets the Value
                    _hideemu = value;

                    // Ini Writefile
                    inif.IniWriteValue("Desktop", "Hide_Emu", this.hideemu);

                    // Notify
                    NotifyPropertyChanged("hideemu");
                }
            }
        }

        /// <summary>
        /// Written to Desktop/Hide_Front_End.
        /// </summary>
        public string hidefrontend
        {
            get { return _hidefrontend; }
            set
            {
                if (value != null && _hidefrontend != value)
                {
                    // Sets the Value
                    _hidefrontend = value;

                    // Ini Writefile
                    inif.IniWriteValue("Desktop", "Hide_Front_End", this.hidefrontend);

                    // Notify
                    NotifyPropertyChanged("hidefrontend");
                }
            }
        }

        /// <summary>
        /// Written to Desktop/Suspend_Front_End, the last Desktop key here.
        /// </summary>
        public string suspendfrontend
        {
            get { return _suspendfrontend; }
            set
            {
                // This setter is independent of hidefrontend. Setting one never changes, writes or
                // announces the other.
                if (value != null && _suspendfrontend != value)
                {
                    // Sets the Value
                    _suspendfrontend = value;

                    // Ini Writefile
                    inif.IniWriteValue("Desktop", "Suspend_Front_End", this.suspendfrontend);

                    // Notify
                    NotifyPropertyChanged("suspendfrontend");
                }
            }
        }

        /// <summary>
        /// Starts the Exit section; restorefeonexit maps to Exit/Restore_Front_End_On_Exit.
        /// </summary>
        public string restorefeonexit
        {
            get { return _restorefeonexit; }
            set
            {
                if (value != null && _restorefeonexit != value)
                {
                    // Sets the Value
                    _restorefeonexit = value;

                    // Ini Writefile
                    inif.IniWriteValue("Exit", "Restore_Front_End_On_Exit", this.restorefeonexit);

                    // Notify
                    NotifyPropertyChanged("restorefeonexit");
                }
            }
        }

        /// <summary>
        /// Written to Exit/Restore_Resolution_On_Exit.
        /// </summary>
        public string restoreresolutiononexit
        {
            get { return _restoreresolutiononexit; }
            set
            {
                if (value != null && _restoreresolutiononexit != value)
                {
                    // Sets the Value
                    _restoreresolutiononexit = value;

                    // Ini Writefile
                    inif.IniWriteValue("Exit", "Restore_Resolution_On_Exit", this.restoreresolutiononexit);

                    // Notify
                    NotifyPropertyChanged("restoreresolutiononexit");
                }
            }
        }

        /// <summary>
        /// Written to Exit/Exit_Emulator_Key.
        /// </summary>
        public string exitemulatorkey
        {
            get { return _exitemulatorkey; }
            set
            {
                // Unlike the other setters, this guard has no null test. Assigning null when a
                // value is set stores null, passes null to IniWriteValue and raises
                // exitemulatorkey. Assigning null again is then ignored as unchanged.
                if (_exitemulatorkey != value)
                {
                    // Sets the Value
                    _exitemulatorkey = value;

                    // Ini Writefile
                    inif.IniWriteValue("Exit", "Exit_Emulator_Key", this.exitemulatorkey);

                    // Notify
                    NotifyPropertyChanged("exitemulatorkey");
                }
            }
        }

        /// <summary>
        /// Written to the Virtual Drive section under Virtual_Drive_Enabled. The section name
        /// contains a space, which must be kept exactly.
        /// </summary>
        public string vdenabled
        {
            get { return _vdenabled; }
            set
            {
                // The stored value is not interpreted here. Any non-null string that differs from
                // the current one is written, whether or not it reads as a flag.
                if (value != null && _vdenabled != value)
                {
                    // Sets the Value
                    _vdenabled = value;

                    // Ini Writefile
                    inif.IniWriteValue("Virtual Drive", "Virtual_Drive_Enabled", this.vdenabled);

                    // Notify
                    NotifyPropertyChanged("vdenabled");
                }
            }
        }

        /// <summary>
        /// Written to Virtual Drive/Virtual_Drive_Use_SCSI.
        /// </summary>
        public string vdusescsi
        {
            get { return _vdusescsi; }
            set
            {
                if (value != null && _vdusescsi != value)
                {
                    // Sets the Value
                    _vdusescsi = value;

                    // Ini Writefile
                    inif.IniWriteValue("Virtual Drive", "Virtual_Drive_Use_SCSI", this.vdusescsi);

                    // Notify
                    NotifyPropertyChanged("vdusescsi");
                }
            }
        }

        /// <summary>
        /// Starts the CPWizard section and is written to CPWizard/CPWizard_Enabled.
        /// </summary>
        public string cpwizardenabled
        {
            get { return _cpwizardenabled; }
            set
            {
                if (value != null && _cpwizardenabled != value)
                {
                    // Sets the Value
                    _cpwizardenabled = value;

                    // Ini Writefile
                    inif.IniWriteValue("CPWizard", "CPWizard_Enabled", this.cpwizardenabled);

                    // Notify
                    NotifyPropertyChanged("cpwizardenabled");
                }
            }
        }

        /// <summary>
        /// Written to CPWizard/CPWizard_Delay.
        /// </summary>
        public string cpwizarddelay
        {
            get { return _cpwizarddelay; }
            set
            {
                // The delay is kept as text. A non-numeric entry such as abc still passes the
                // guard and is written unchanged.
                if (value != null && _cpwizarddelay != value)
                {
                    // Sets the Value
                    _cpwizarddelay = value;

                    // Ini Writefile
                    inif.IniWriteValue("CPWizard", "CPWizard_Delay", this.cpwizarddelay);

                    // Notify
                    NotifyPropertyChanged("cpwizarddelay");
                }
            }
        }

        /// <summary>
        /// Written to CPWizard/CPWizard_Params.
        /// </summary>
        public string cpwizardparams
        {
            get { return _cpwizardparams; }
            set
            {
                // An empty string is not null. Going from a non-empty value to an empty one
                // therefore stores and writes the empty value instead of ignoring it.
                if (value != null && _cpwizardparams != value)
                {
                    // Sets the Value
                    _cpwizardparams = value;

                    // Ini Writefile
                    inif.IniWriteValue("CPWizard", "CPWizard_Params", this.cpwizardparams);

                    // Notify
                    NotifyPropertyChanged("cpwizardparams");
                }
            }
        }

        /// <summary>
        /// Written to CPWizard/CPWizard_Close_On_Exit, the last CPWizard key here.
        /// </summary>
        public string cpwizardcloseonexit
        {
            get { return _cpwizardcloseonexit; }
            set
            {
                if (value != null && _cpwizardcloseonexit != value)
                {
                    // Sets the Value
                    _cpwizardcloseonexit = value;

                    // Ini Writefile
                    inif.IniWriteValue("CPWizard", "CPWizard_Close_On_Exit", this.cpwizardcloseonexit);

                    // Notify
                    NotifyPropertyChanged("cpwizardcloseonexit");
                }
            }
        }

        /// <summary>
        /// Starts the 7z section and is written to 7z/7z_Enabled.
        /// </summary>
        public string sevenzenabled
        {
            get { return _sevenzenabled; }
            set
            {
                if (value != null && _sevenzenabled != value)
                {
                    // Sets the Value
                    _sevenzenabled = value;

                    // Ini Writefile
                    inif.IniWriteValue("7z", "7z_Enabled", this.sevenzenabled);

                    // Notify
                    NotifyPropertyChanged("sevenzenabled");
                }
            }
        }

        /// <summary>
        /// The property name and the ini key differ: sevenzpath maps to 7z/7z_Extract_Path.
        /// </summary>
        public string sevenzpath
        {
            get { return _sevenzpath; }
            set
            {
                // The path is stored and written as typed. Nothing here checks that it exists or
                // normalises separators, so two spellings of the same folder count as a change.
                if (value != null && _sevenzpath != value)
                {
                    // Sets the Value
                    _sevenzpath = value;

                    // Ini Writefile
                    inif.IniWriteValue("7z", "7z_Extract_Path", this.sevenzpath);

                    // Notify
                    NotifyPropertyChanged("sevenzpath");
                }
            }
        }

        /// <summary>
        /// Written to 7z/7z_Delete_Temp.
        /// </summary>
        public string sevenzdeletetemp
        {
            get { return _sevenzdeletetemp; }
            set
            {
                if (value != null && _sevenzdeletetemp != value)
                {
                    // Sets the Value
                    _sevenzdeletetemp = value;

                    // Ini Writefile
                    inif.IniWriteValue("7z", "7z_Delete_Temp", this.sevenzdeletetemp);

                    // Notify
                    NotifyPropertyChanged("sevenzdeletetemp");
                }
            }
        }

        /// <summary>
        /// The property name and the ini key differ: sevenzattachsystem maps to
        /// 7z/7z_Attach_System_Name.
        /// </summary>
        public string sevenzattachsystem
        {
            get { return _sevenzattachsystem; }
            set
            {
                if (value != null && _sevenzattachsystem != value)
                {
                    // Sets the Value
                    _sevenzattachsystem = value;

                    // Ini Writefile
                    inif.IniWriteValue("7z", "7z_Attach_System_Name", this.sevenzattachsystem);

                    // Notify
                    NotifyPropertyChanged("sevenzattachsystem");
                }
            }
        }

        /// <summary>
        /// Starts the Bezel section and is written to Bezel/Bezel_Enabled.
        /// </summary>
        public string bezelenabled
        {
            get { return _bezelenabled; }
            set
            {
                if (value != null && _bezelenabled != value)
                {
                    // Sets the Value
                    _bezelenabled = value;

                    // Ini Writefile
                    inif.IniWriteValue("Bezel", "Bezel_Enabled", this.bezelenabled);

                    // Notify
                    NotifyPropertyChanged("bezelenabled");
                }
            }
        }

        /// <summary>
        /// Written to Bezel/Bezel_Instruction_Cards_Enabled.
        /// </summary>
        public string bezelICenabled
        {
            get { return _bezelICenabled; }
            set
            {
                // The event name bezelICenabled keeps the property's mixed casing. Changing the
                // case of either one alone stops listeners from matching the notification.
                if (value != null && _bezelICenabled != value)
                {
                    // Sets the Value
                    _bezelICenabled = value;

                    // Ini Writefile
                    inif.IniWriteValue("Bezel", "Bezel_Instruction_Cards_Enabled", this.bezelICenabled);

                    // Notify
                    NotifyPropertyChanged("bezelICenabled");
                }
            }
        }

        /// <summary>
        /// Starts the Rom Mapping section, which holds most of the keys in this class. It is
        /// written to Rom Mapping/Rom_Mapping_Enabled.
        /// </summary>
        public string rommappingenabled
        {
            get { return _rommappingenabled; }
            set
            {
                // Changing this flag does not touch the Rom Mapping settings below. Each of them
                // keeps its own value and is written only when it is itself assigned.
                if (value != null && _rommappingenabled != value)
                {
                    // Sets the Value
                    _rommappingenabled = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Rom_Mapping_Enabled", this.rommappingenabled);

                    // Notify
                    NotifyPropertyChanged("rommappingenabled");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Rom_Mapping_Launch_Menu_Enabled.
        /// </summary>
        public string rommappinglaunchmenuenabled
        {
            get { return _rommappinglaunchmenuenabled; }
            set
            {
                if (value != null && _rommappinglaunchmenuenabled != value)
                {
                    // Sets the Value
                    _rommappinglaunchmenuenabled = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Rom_Mapping_Launch_Menu_Enabled", this.rommappinglaunchmenuenabled);

                    // Notify
                    NotifyPropertyChanged("rommappinglaunchmenuenabled");
                }
            }
        }

        /// <summary>
        /// The property name and the ini key differ: rommappingfirstmatchingext maps to Rom
        /// Mapping/First_Matching_Ext, with no Rom_Mapping prefix.
        /// </summary>
        public string rommappingfirstmatchingext
        {
            get { return _rommappingfirstmatchingext; }
            set
            {
                if (value != null && _rommappingfirstmatchingext != value)
                {
                    // Sets the Value
                    _rommappingfirstmatchingext = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "First_Matching_Ext", this.rommappingfirstmatchingext);

                    // Notify
                    NotifyPropertyChanged("rommappingfirstmatchingext");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Show_All_Roms_In_Archive.
        /// </summary>
        public string rommappingshowallromsinarchive
        {
            get { return _rommappingshowallromsinarchive; }
            set
            {
                if (value != null && _rommappingshowallromsinarchive != value)
                {
                    // Sets the Value
                    _rommappingshowallromsinarchive = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Show_All_Roms_In_Archive", this.rommappingshowallromsinarchive);

                    // Notify
                    NotifyPropertyChanged("rommappingshowallromsinarchive");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Default_Menu_List.
        /// </summary>
        public string rommappingdefaultmenulist
        {
            get { return _rommappingdefaultmenulist; }
            set
            {
                // The value is written as given, even if it is not among the entries of
                // rommapping_defaultmenu_options.
                if (value != null && _rommappingdefaultmenulist != value)
                {
                    // Sets the Value
                    _rommappingdefaultmenulist = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Default_Menu_List", this.rommappingdefaultmenulist);

                    // Notify
                    NotifyPropertyChanged("rommappingdefaultmenulist");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Single_Filtered_Rom_Automatic_Launch.
        /// </summary>
        public string rommappingsinglefilteredautomaticlaunch
        {
            get { return _rommappingsinglefilteredautomaticlaunch; }
            set
            {
                if (value != null && _rommappingsinglefilteredautomaticlaunch != value)
                {
                    // Sets the Value
                    _rommappingsinglefilteredautomaticlaunch = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Single_Filtered_Rom_Automatic_Launch", this.rommappingsinglefilteredautomaticlaunch);

                    // Notify
                    NotifyPropertyChanged("rommappingsinglefilteredautomaticlaunch");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Number_of_Games_by_Screen.
        /// </summary>
        public string rommappingnrofgamesbyscreen
        {
            get { return _rommappingnrofgamesbyscreen; }
            set
            {
                // Counts stay strings here. Example: going from 10 to 10.0 passes the guard and
                // writes 10.0, since no numeric comparison is made.
                if (value != null && _rommappingnrofgamesbyscreen != value)
                {
                    // Sets the Value
                    _rommappingnrofgamesbyscreen = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Number_of_Games_by_Screen", this.rommappingnrofgamesbyscreen);

                    // Notify
                    NotifyPropertyChanged("rommappingnrofgamesbyscreen");
                }
            }
        }
        
        /// <summary>
        /// Written to Rom Mapping/Menu_Width.
        /// </summary>
        public string rommappingmenuwidth
        {
            get { return _rommappingmenuwidth; }
            set
            {
                if (value != null && _rommappingmenuwidth != value)
                {
                    // Sets the Value
                    _rommappingmenuwidth = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Menu_Width", this.rommappingmenuwidth);

                    // Notify
                    NotifyPropertyChanged("rommappingmenuwidth");
                }
            }
        }
        
        /// <summary>
        /// Written to Rom Mapping/Menu_Margin.
        /// </summary>
        public string rommappingmenumargin
        {
            get { return _rommappingmenumargin; }
            set
            {
                if (value != null && _rommappingmenumargin != value)
                {
                    // Sets the Value
                    _rommappingmenumargin = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Menu_Margin", this.rommappingmenumargin);

                    // Notify
                    NotifyPropertyChanged("rommappingmenumargin");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Text_Font.
        /// </summary>
        public string rommappingtextfont
        {
            get { return _rommappingtextfont; }
            set
            {
                if (value != null && _rommappingtextfont != value)
                {
                    // Sets the Value
                    _rommappingtextfont = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Text_Font", this.rommappingtextfont);

                    // Notify
                    NotifyPropertyChanged("rommappingtextfont");
                }
            }
        }        
        
        /// <summary>
        /// Written to Rom Mapping/Text_Options. The whole option string is stored as one value and
        /// is not split or checked here.
        /// </summary>
        public string rommappingtextoptions
        {
            get { return _rommappingtextoptions; }
            set
            {
                if (value != null && _rommappingtextoptions != value)
                {
                    // Sets the Value
                    _rommappingtextoptions = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Text_Options", this.rommappingtextoptions);

                    // Notify
                    NotifyPropertyChanged("rommappingtextoptions");
                }
            }
        }           

        /// <summary>
        /// Written to Rom Mapping/Disabled_Text_Color.
        /// </summary>
        public string rommappingdisabledtextcolor
        {
            get { return _rommappingdisabledtextcolor; }
            set
            {
                // The colour text is not validated. Any non-null change reaches IniWriteValue
                // unchanged.
                if (value != null && _rommappingdisabledtextcolor != value)
                {
                    // Sets the Value
                    _rommappingdisabledtextcolor = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Disabled_Text_Color", this.rommappingdisabledtextcolor);

                    // Notify
                    NotifyPropertyChanged("rommappingdisabledtextcolor");
                }
            }
        }        
        
        /// <summary>
        /// Written to Rom Mapping/Text_Size_Difference.
        /// </summary>
        public string rommappingtextsizedifference
        {
            get { return _rommappingtextsizedifference; }
            set
            {
                if (value != null && _rommappingtextsizedifference != value)
                {
                    // Sets the Value
                    _rommappingtextsizedifference = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Text_Size_Difference", this.rommappingtextsizedifference);

                    // Notify
                    NotifyPropertyChanged("rommappingtextsizedifference");
                }
            }
        }        
        
        /// <summary>
        /// Written to Rom Mapping/Text_Margin.
        /// </summary>
        public string rommappingtextmargin
        {
            get { return _rommappingtextmargin; }
            set
            {
                if (value != null && _rommappingtextmargin != value)
                {
                    // Sets the Value
                    _rommappingtextmargin = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Text_Margin", this.rommappingtextmargin);

                    // Notify
                    NotifyPropertyChanged("rommappingtextmargin");
                }
            }
        }         

        /// <summary>
        /// Written to Rom Mapping/Title_Text_Font.
        /// </summary>
        public string rommappingtitletextfont
        {
            get { return _rommappingtitletextfont; }
            set
            {
                if (value != null && _rommappingtitletextfont != value)
                {
                    // Sets the Value
                    _rommappingtitletextfont = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Title_Text_Font", this.rommappingtitletextfont);

                    // Notify
                    NotifyPropertyChanged("rommappingtitletextfont");
                }
            }
        }        
        
        /// <summary>
        /// Written to Rom Mapping/Title_Text_Options.
        /// </summary>
        public string rommappingtitletextoptions
        {
            get { return _rommappingtitletextoptions; }
            set
            {
                if (value != null && _rommappingtitletextoptions != value)
                {
                    // Sets the Value
                    _rommappingtitletextoptions = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Title_Text_Options", this.rommappingtitletextoptions);

                    // Notify
                    NotifyPropertyChanged("rommappingtitletextoptions");
                }
            }
        }    

        /// <summary>
        /// Written to Rom Mapping/Title2_Text_Font; the digit 2 is part of the key.
        /// </summary>
        public string rommappingtitle2textfont
        {
            get { return _rommappingtitle2textfont; }
            set
            {
                if (value != null && _rommappingtitle2textfont != value)
                {
                    // Sets the Value
                    _rommappingtitle2textfont = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Title2_Text_Font", this.rommappingtitle2textfont);

                    // Notify
                    NotifyPropertyChanged("rommappingtitle2textfont");
                }
            }
        }        
        
        /// <summary>
        /// Written to Rom Mapping/Title2_Text_Options.
        /// </summary>
        public string rommappingtitle2textoptions
        {
            get { return _rommappingtitle2textoptions; }
            set
            {
                if (value != null && _rommappingtitle2textoptions != value)
                {
                    // Sets the Value
                    _rommappingtitle2textoptions = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Title2_Text_Options", this.rommappingtitle2textoptions);

                    // Notify
                    NotifyPropertyChanged("rommappingtitle2textoptions");
                }
            }
        }          
        
        /// <summary>
        /// Written to Rom Mapping/Game_Info_Text_Font.
        /// </summary>
        public string rommappinggameinfotextfont
        {
            get { return _rommappinggameinfotextfont; }
            set
            {
                if (value != null && _rommappinggameinfotextfont != value)
                {
                    // Sets the Value
                    _rommappinggameinfotextfont = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Game_Info_Text_Font", this.rommappinggameinfotextfont);

                    // Notify
                    NotifyPropertyChanged("rommappinggameinfotextfont");
                }
            }
        }        
        
        /// <summary>
        /// Written to Rom Mapping/Game_Info_Text_Options.
        /// </summary>
        public string rommappinggameinfotextoptions
        {
            get { return _rommappinggameinfotextoptions; }
            set
            {
                if (value != null && _rommappinggameinfotextoptions != value)
                {
                    // Sets the Value
                    _rommappinggameinfotextoptions = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Game_Info_Text_Options", this.rommappinggameinfotextoptions);

                    // Notify
                    NotifyPropertyChanged("rommappinggameinfotextoptions");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Background_Brush.
        /// </summary>
        public string rommappingbackgroundbrush
        {
            get { return _rommappingbackgroundbrush; }
            set
            {
                // The brush text is stored and written as one opaque string. This setter neither
                // parses nor builds any brush object.
                if (value != null && _rommappingbackgroundbrush != value)
                {
                    // Sets the Value
                    _rommappingbackgroundbrush = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Background_Brush", this.rommappingbackgroundbrush);

                    // Notify
                    NotifyPropertyChanged("rommappingbackgroundbrush");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Column_Brush.
        /// </summary>
        public string rommappingcolumnbrush
        {
            get { return _rommappingcolumnbrush; }
            set
            {
                if (value != null && _rommappingcolumnbrush != value)
                {
                    // Sets the Value
                    _rommappingcolumnbrush = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Column_Brush", this.rommappingcolumnbrush);

                    // Notify
                    NotifyPropertyChanged("rommappingcolumnbrush");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Button_Brush1.
        /// </summary>
        public string rommappingbuttonbrush1
        {
            get { return _rommappingbuttonbrush1; }
            set
            {
                if (value != null && _rommappingbuttonbrush1 != value)
                {
                    // Sets the Value
                    _rommappingbuttonbrush1 = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Button_Brush1", this.rommappingbuttonbrush1);

                    // Notify
                    NotifyPropertyChanged("rommappingbuttonbrush1");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Button_Brush2. It is independent of Button_Brush1; changing one
        /// writes only its own key.
        /// </summary>
        public string rommappingbuttonbrush2
        {
            get { return _rommappingbuttonbrush2; }
            set
            {
                if (value != null && _rommappingbuttonbrush2 != value)
                {
                    // Sets the Value
                    _rommappingbuttonbrush2 = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Button_Brush2", this.rommappingbuttonbrush2);

                    // Notify
                    NotifyPropertyChanged("rommappingbuttonbrush2");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Background_Align.
        /// </summary>
        public string rommappingbackgroundalign
        {
            get { return _rommappingbackgroundalign; }
            set
            {
                if (value != null && _rommappingbackgroundalign != value)
                {
                    // Sets the Value
                    _rommappingbackgroundalign = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Background_Align", this.rommappingbackgroundalign);

                    // Notify
                    NotifyPropertyChanged("rommappingbackgroundalign");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Language_Flag_Width.
        /// </summary>
        public string rommappinglanguageflagwidth
        {
            get { return _rommappinglanguageflagwidth; }
            set
            {
                // The width is kept as text, so 40 and 40px count as different values and each one
                // is written.
                if (value != null && _rommappinglanguageflagwidth != value)
                {
                    // Sets the Value
                    _rommappinglanguageflagwidth = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Language_Flag_Width", this.rommappinglanguageflagwidth);

                    // Notify
                    NotifyPropertyChanged("rommappinglanguageflagwidth");
                }
            }
        }

        /// <summary>
        /// Written to Rom Mapping/Language_Flag_Separation, the last key this class writes.
        /// </summary>
        public string rommappinglanguageflagseparation
        {
            get { return _rommappinglanguageflagseparation; }
            set
            {
                // Follows the same rules as the other setters: null and unchanged values are
                // dropped, and a change is stored, written and then announced as
                // rommappinglanguageflagseparation.
                if (value != null && _rommappinglanguageflagseparation != value)
                {
                    // Sets the Value
                    _rommappinglanguageflagseparation = value;

                    // Ini Writefile
                    inif.IniWriteValue("Rom Mapping", "Language_Flag_Separation", this.rommappinglanguageflagseparation);

                    // Notify
                    NotifyPropertyChanged("rommappinglanguageflagseparation");
                }
            }
        }
    }
}
