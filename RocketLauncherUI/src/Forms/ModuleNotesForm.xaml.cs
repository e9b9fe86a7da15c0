using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;

namespace RocketLauncher.UI.Forms {
    /// <summary>
    /// Interaction logic for ModuleNotesForm.xaml
    /// </summary>
    public partial class ModuleNotesForm {
        private string notes = "";

        /// <summary>
        /// Each line of notes becomes one paragraph, and URLs inside a line become hyperlinks.
        /// </summary>
        public ModuleNotesForm(string notes) {
            this.notes = notes;
            InitializeComponent();
            initInfoPanel();
        }

        private static readonly Regex RE_URL = new Regex(@"(http|ftp|https|www)://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?");

        private void initInfoPanel() {
            var flowDoc = new FlowDocument();
            flowDoc.Blocks.Clear();

            using (var reader = new StringReader(notes)) {
                string line;

                while ((line = reader.ReadLine()) != null) {
                    var paragraph = new Paragraph();
                    // Find all URLs using a regular expression
                    int lastPos = 0;
                    foreach (Match match in RE_URL.Matches(line)) {
                        // Copy raw string from the last position up to the match
                        if (match.Index != lastPos) {
                            var rawText = line.Substring(lastPos, match.Index - lastPos);
                            paragraph.Inlines.Add(new Run(rawText));
                        }
                        // Create a hyperlink element for the match
                        var link = new Hyperlink(new Run(match.Value)) { NavigateUri = new Uri(match.Value) };
                        link.IsEnabled = true;
                        link.Click += OnUrlClick;
                        paragraph.Inlines.Add(link);
                        // Update the last matched position
                        lastPos = match.Index + match.Length;
                    }
                    // Finally, copy the remainder of the string
                    if (lastPos < line.Length)
                        paragraph.Inlines.Add(new Run(line.Substring(lastPos)));
                    flowDoc.Blocks.Add(paragraph);
                }
            }

            pnlInfo.setFlowDoc(flowDoc);
            pnlInfo.UpdateLayout();
        }

        /// <summary>
        /// Rebuilds the whole document. The window is hidden rather than closed, so one instance
        /// can be reused with new notes.
        /// </summary>
        public void updateNotes(string notes) {
            this.notes = notes;
            initInfoPanel();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e) {
            Close();
        }

        private void Window_Closing_1(object sender, CancelEventArgs e) {
            // Instead of closing the window just hide it
            e.Cancel = true;
            Hide();
        }

        /// <summary>
        /// Handler is triggered when URL is clicked, start the process with URL as argument
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void OnUrlClick(Object sender, RoutedEventArgs e) {
            Hyperlink link = (Hyperlink)sender;
            Process.Start(link.NavigateUri.ToString());
            // Marking the event handled stops it routing further once the URL has been handed to
            // Process.Start.
            e.Handled = true;
        }
    }
}
