/*
 * Builds an open-file filter from the extensions the current database plugin accepts for system
 * database upload. When the lookup button in file mode is clicked, it shows a file chooser rooted
 * at the launcher folder and passes any chosen path to the view model held in DataContext, whose
 * setter then validates it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Wizard.ViewModel;

namespace RocketLauncher.UI.Wizard.View
{
	/// <summary> 
	/// Interaction logic for CreateSystemDatabaseView.xaml 
	/// </summary>
	
	public partial class CreateSystemDatabaseView : UserControl
	{
        private string default_extension = "";
        private string filters_ext = "";
        private string filters_desc = "";

       public CreateSystemDatabaseView()
		{
            //We build the filters_* info with the extensions supporetd by the database engine
            DatabasePlugin plugin = DatabasePluginManager.getCurrentDatabasePlugin();
            List<String> extensions = plugin.getValidSystemDatabaseUploadExtensions();

            foreach (String extension in extensions)
            {
                // Overwritten on every pass, so the default extension ends up as the last one in
                // the plugin's list.
                default_extension = "." + extension;
                filters_ext = filters_ext + "*." + extension + "; ";
                filters_desc = filters_desc + "*." + extension + ", ";
            }

            if (filters_ext.Length > 0)
            {
                // Drops the trailing two-character separator; for extensions zip and 7z this gives
                // "*.zip; *.7z" and the description "Supported Files (*.zip, *.7z)". This is
                // skipped when the list is empty, so both strings stay empty.
                filters_ext = filters_ext.Substring(0, filters_ext.Length - 2);
                filters_desc = filters_desc.Substring(0, filters_desc.Length - 2);

                filters_desc = "Supported Files (" + filters_desc + ")";
            }
		    		
            InitializeComponent();

            btDatabaseUpload.setClickHander(LookupClick);
        }

        protected void LookupClick(object sender, EventArgs e)
        {
           
            if (sender is Controls.LookupButton)
            {
                Controls.LookupButton bt = (Controls.LookupButton)sender;
                if (bt.SearchMode.CompareTo("FILE") == 0)
                {
                   
                    // A null result means no file was chosen, so the filename already set is kept.
                    String database_filename = BaseWindow.findFile(BaseWindow.RLUIini.rlfolder, default_extension, filters_desc + "|" + filters_ext, BaseWindow.RLUIini.rlfolder, false);
                    if (database_filename!=null)
                    {
                        (DataContext as CreateSystemDatabaseViewModel).uploadedDatabaseFilename = database_filename;
                    }
                    
                } 
            }

        }
       
    }
}
