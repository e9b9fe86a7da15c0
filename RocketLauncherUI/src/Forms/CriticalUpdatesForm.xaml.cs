/*
 * Shows a window that turns a list of note strings into a formatted document in its info panel,
 * built once in the constructor. Notes whose trimmed text starts with "***" become bold red
 * headings set off by an empty paragraph. All other notes are cut around URL matches into plain
 * runs and clickable hyperlinks. A click opens the link's address through Process.Start, the
 * button closes the window, and loading plays the system exclamation sound.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Diagnostics;
using RocketLauncher.UI.Entity;
using System.Text.RegularExpressions;
using RocketLauncher.UI.Controls;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Lógica de interacción para CriticalUpdatesForm.xaml
    /// </summary>
    public partial class CriticalUpdatesForm : Window
    {
        /// <summary>
        /// Matches a scheme word followed by "://", then host characters and an optional tail of
        /// path or query characters; each match becomes one hyperlink.
        /// </summary>
        private static readonly Regex RE_URL = new Regex(@"(http|ftp|https|www)://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?");
        List<string> notes;

        public CriticalUpdatesForm(List<string> notes)
        {
            // The notes must be stored before initInfoPanel reads them, and pnlInfo exists only
            // after InitializeComponent, so these three steps must keep this order.
            this.notes = notes;
            InitializeComponent();
            initInfoPanel();
        }

        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();
            doc.Blocks.Clear();
            Paragraph para = new Paragraph();
            para.Inlines.Add(new Run("This update contains some changes that might require your manual intervention, please carefully review the information below and act accordingly. You can later re-read this info by going to the Updater form in the RLUI tab and press the ChangeLog button"));
            doc.Blocks.Add(para);
            foreach (string note in notes)
            {
                Paragraph para2 = new Paragraph();
                double defFontSize = para2.FontSize;
                // Leading spaces do not stop a heading from being detected, but the untrimmed note
                // is what gets displayed.
                if (note.Trim().StartsWith("***"))
                {
                    //Add one line to separate
                    Paragraph blankPara = new Paragraph();
                    doc.Blocks.Add(blankPara);
                    para2.Inlines.Add(new Bold(new Run(note)));
                    para2.Foreground = Brushes.Red;
                    // The heading is three points larger than the paragraph default, so a default
                    // of 12 gives 15.
                    para2.FontSize = defFontSize + 3;
                }
                else
                {
                    //Split text by url
                    int lastIndex = 0;
                    foreach (Match m in RE_URL.Matches(note))
                    {
                        // Skips an empty run when a URL starts the note or directly follows the
                        // previous URL.
                        if (m.Index != lastIndex)
                        {
                            string textToAdd = note.Substring(lastIndex, m.Index - lastIndex);
                            para2.Inlines.Add(new Run(textToAdd));
                        }
                        Hyperlink link = new Hyperlink(new Run(m.Value));
                        link.NavigateUri = new Uri(m.Value);
                        link.IsEnabled = true;
                        link.Click += new RoutedEventHandler(OnUrlClick);
                        para2.Inlines.Add(link);
                        lastIndex = m.Index + m.Length;
                    }
                    // A note with no URL at all falls through to here and is added whole as a
                    // single run.
                    if (lastIndex < note.Length)
                        para2.Inlines.Add(new Run(note.Substring(lastIndex)));
                }
                doc.Blocks.Add(para2);
            }
            pnlInfo.setFlowDoc(doc);
            pnlInfo.UpdateLayout();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private static void OnUrlClick(object sender, RoutedEventArgs e)
        {
            var hyperLink = (Hyperlink)sender;
            Process.Start(hyperLink.NavigateUri.ToString());
            // Marking the event handled stops it from routing further after the browser has been
            // started.
            e.Handled = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            System.Media.SystemSounds.Exclamation.Play();
        }
    }
}
