/*
 * Edits a TextOptions object in place through bindings to this window, and lets the user save
 * those options to an .ini file or load them from one. The constructor adjusts UseGlobal for the
 * global system before binding, then wires the background fade colour label to ColorEdit.
 * ColorEdit uses reflection on the label's target names to find the colour property, opens a modal
 * colour picker, and writes the pick back only when it differs. ColorTextEnabled combines an
 * application-wide setting with UseGlobal.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Entity;
using TextOptions = RocketLauncher.UI.Entity.TextOptions;
using log4net;
using RocketLauncher.UI.Util;
using Microsoft.Win32;
using System.Reflection;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for TextOptionsForm.xaml
    /// </summary>
    public partial class TextOptionsForm : Window
    {
        public TextOptions textOptions { get; set; }
        public Boolean globalSystem { get; set; }
        public TextOptionsForm(TextOptions textOptions, Boolean globalSystem)
        {
            this.textOptions = textOptions;
            this.globalSystem = globalSystem;

            // Runs before DataContext and InitializeComponent so the bindings start from the
            // adjusted value.
            if (globalSystem && textOptions.UseGlobal) textOptions.UseGlobal = false;
            this.DataContext = this;
            InitializeComponent();

            //Init Panel Info
            initInfoPanel();

            // After the line above, UseGlobal is false whenever globalSystem is true, so this test
            // reduces to globalSystem and the global system cannot switch to global settings.
            if (globalSystem && !textOptions.UseGlobal)
            {
                chkUseGlobal.IsEnabled = false;
            }

            // Clicks on this colour label go to ColorEdit, which finds the property to change from
            // the label's TargetObject and TargetProperty.
            bgFadeLayer1Color.setClickHander(ColorEdit);
        }

        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();
            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("You can configure the appearance of the text for the selected property below. Make sure you read the help for each entry to fully understand what's the purpose of each setting."));
            Paragraph p2 = new Paragraph();
            p2.Inlines.Add(new Run("Namely make sure you understand how the X/Y and Width/Height options work since these are related with other options you might have set on the main screen."));
            doc.Blocks.Add(p1);
            doc.Blocks.Add(p2);
            pnlInfo.setFlowDoc(doc);
        }

        /***
         * SETTINGS
         ***/
        private void SaveSettings(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = ".ini";
            dlg.Filter = "Ini File|*.ini";
            dlg.InitialDirectory = FileUtils.getApplicationDirectory();


            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool; only true, an accepted dialog, saves, and
            // cancelling writes nothing.
            if (result == true)
            {
                // Save document                
                string filename = dlg.FileName;
                textOptions.saveToIni(filename);

            }
        }

        private void LoadSettings(object sender, RoutedEventArgs e)
        {
            MessageBoxResult confirm = MessageBox.Show("This will replace all the settings on the current form, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (confirm == MessageBoxResult.Yes)
            {
                // Let the user select ini file
                String emulatorFilePath = BaseWindow.findFile(FileUtils.getApplicationDirectory(), ".ini", "Ini File|*.ini", FileUtils.getApplicationDirectory(), false);

                // A null or empty path means no file was chosen, and the form is left as it was.
                if (emulatorFilePath != null && emulatorFilePath.Length > 0)
                {
                    // Loads into the same object the form is bound to, so the controls show the
                    // new values.
                    textOptions.loadFromIni(emulatorFilePath);
                }
            }
        }

        /***
         * COLORS
         ***/
        private void ColorEdit(object sender, EventArgs e)
        {
            if (sender is ColorLabel)
            {
                ColorLabel colLabel = (ColorLabel)sender;
                // TargetObject names a property of this form that holds the object to edit; when
                // empty or null, the form itself owns TargetProperty. Example: a name like
                // textOptions makes the options object the owner.
                String propOwnerName = colLabel.TargetObject;
                String propName = colLabel.TargetProperty;

                Object propOwner = null;
                PropertyInfo info = null;
                propOwner = this;

                if (propOwnerName != null && propOwnerName.Length > 0)
                {
                    PropertyInfo theInfo = this.GetType().GetProperty(propOwnerName);
                    propOwner = theInfo.GetValue(this, null);
                }

                if (propOwner != null)
                {
                    Type type = propOwner.GetType();
                    info = type.GetProperty(propName);
                }


                // When the owner has no property with that name, info stays null and the click
                // does nothing.
                if (info != null)
                {

                    String curColorStr = (String)info.GetValue(propOwner, null);
                    // The starting colour comes from the label's current background, which must be
                    // a SolidColorBrush for this cast.
                    Color color = ((SolidColorBrush)colLabel.GetCurrentBackground()).Color;
                    String curColorNoAlpha = color.ToString();
                    if (curColorNoAlpha.StartsWith("#"))
                    {
                        // Color.ToString gives #AARRGGBB, so dropping the '#' turns opaque red
                        // #FFFF0000 into FFFF0000 for comparison with the picker's result.
                        curColorNoAlpha = curColorNoAlpha.Substring(1, curColorNoAlpha.Length - 1);
                    }


                    ColorPickerForm colorPicker = new ColorPickerForm(color, globalSystem, textOptions.UseGlobal);
                    // A label without transparency bits turns them off in the picker as well.
                    if (!colLabel.hasTransparencyBits) colorPicker.hasTransparencyBits = false;
                    colorPicker.Owner = this;
                    colorPicker.ShowDialog();

                    // The picker is modal, so its cancelled flag is final here; cancelling leaves
                    // the property untouched.
                    if (!colorPicker.cancelled)
                    {

                        String newColor = colorPicker.GetSelectedColor(); //does not include alpha

                        if (!curColorNoAlpha.Equals(newColor))
                        {
                            // Written through reflection, and only when the string differs from
                            // the starting colour, so an unchanged pick does not set the property.
                            info.SetValue(propOwner, newColor, null);
                        }

                    }
                }
            }

        }

        public Boolean ColorTextEnabled
        {
            get
            {
                // True only when the application-wide ini allows editable colours and these
                // options do not use the global ones.
                return BaseWindow.RLUIini.editablecolors && !textOptions.UseGlobal;
            }
        }
    }
}
