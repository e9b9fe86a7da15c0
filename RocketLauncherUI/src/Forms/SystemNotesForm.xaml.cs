/*
 * Lets the user edit free-text notes for one system, kept in a per-system .txt file under a Notes
 * folder in the application directory. The constructor loads any existing file into the text box,
 * and the save handler writes the box back and clears the cancelled flag. Any later edit sets the
 * flag again. The closing handler uses the flag to ask for confirmation before unsaved changes are
 * dropped.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Effects;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Entity;
using log4net;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for SystemNotesForm.xaml
    /// </summary>
    public partial class SystemNotesForm : Window
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private String systemName;
        /// <summary>
        /// Starts true, so closing without ever saving asks for confirmation even if nothing was
        /// typed; only SaveNotes clears it.
        /// </summary>
        private Boolean cancelled = true;

        public SystemNotesForm(String systemName)
        {
            this.systemName = systemName;

            InitializeComponent();

            //Init Info Panel
            initInfoPanel();

            Title = "System Notes - " + systemName;

            //Load Notes
            LoadNotes();
        }

        /***
         * Init Info Panel
         ***/
        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();
            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("Use this form to type any notes you feel that are relevant for this system. You can use it to take note of important settings you don't want to forget, useful links, etc."));
            Paragraph p2 = new Paragraph();
            p2.Inlines.Add(new Run("Everything will be stored in text format inside unique per system files inside the notes folder, you can open and edit these files with any text editor if you want."));
            doc.Blocks.Add(p1);
            doc.Blocks.Add(p2);
            pnlInfo.setFlowDoc(doc);
        }

        /***
         * Load Notes
         ***/
        private void LoadNotes()
        {
            // Built from the system name as given; SaveNotes builds the same path, so both must
            // change together. If no file exists, the text box keeps its XAML contents.
            String noteFilePath = FileUtils.getApplicationDirectory() + "\\Notes\\" + systemName + ".txt";
            if (File.Exists(noteFilePath))
            {
                string line;
                // Read the file and display it line by line.
                StringBuilder sb = new StringBuilder();
                StreamReader file = new StreamReader(noteFilePath);
                while ((line = file.ReadLine()) != null)
                {
                    // AppendLine ends every line, the last included, with Environment.NewLine, so
                    // a file without a trailing newline gains one once loaded and saved back.
                    sb.AppendLine(line);
                }
                file.Close();
                // Setting Text raises TextChanged, which sets cancelled to true; it is already
                // true at this point.
                txtNotes.Text = sb.ToString();
            }
        }

        /***
         * Save Notes
         ***/
        private void SaveNotes(object sender, RoutedEventArgs e)
        {
            // CreateDirectory does nothing if the folder exists; WriteAllText then replaces the
            // whole file with the box's text.
            String noteFilePath = FileUtils.getApplicationDirectory() + "\\Notes\\" + systemName + ".txt";
            //Make sure the destination folder exists
            Directory.CreateDirectory(Path.GetDirectoryName(noteFilePath));
            //Save the notes
            File.WriteAllText(noteFilePath, txtNotes.Text);
            MessageBox.Show("Notes saved successfully", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Information);
            // Cleared only after the write returned, so a write that throws leaves the close
            // prompt active.
            cancelled = false;
        }

        /***
         * Window events
         ***/

        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (cancelled)
            {
                if (MessageBox.Show("You are closing this form without saving, all changes will be lost! Are you sure you want to continue?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // Cancelling the event keeps the window open with the text intact; answering
                    // Yes lets it close and drops the edits.
                    e.Cancel = true;
                }
            }
        }

        private void txtNotes_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit made after a save marks the notes as unsaved again.
            cancelled = true;
        }
    }
}
