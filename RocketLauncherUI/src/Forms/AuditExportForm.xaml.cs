/*
 * Builds a Text or HTML audit report from games whose found value is "yes" or "no" and saves it to
 * a file the user picks. One constructor takes a single system's games and name, the other a list
 * of systems; OK_Click branches on which was used, calling exportSystemAudit once or
 * exportSystemsAudit over every selected system. All writers append to one shared StringBuilder,
 * so the HTML header is written only while the builder is empty, and the closing tags are added by
 * whichever caller ends the document. The Missing and Have check boxes choose which sections
 * appear.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for AuditExportForm.xaml
    /// </summary>
    public partial class AuditExportForm : Window
    {
        /// <summary>
        /// Stays null when the systems-list constructor is used, which is how OK_Click tells the
        /// two modes apart.
        /// </summary>
        private string systemName;
        /// <summary>
        /// Filled only by the single-system constructor; it holds a copy of the passed collection's
        /// items.
        /// </summary>
        private List<GameXml> gamesList = new List<GameXml>();
        /// <summary>
        /// Filled only by the systems-list constructor.
        /// </summary>
        private List<SystemXml> systemsList = new List<SystemXml>();
        /// <summary>
        /// Becomes true only through the Cancel button; closing after OK or by the title bar leaves
        /// it false.
        /// </summary>
        public bool cancelled { get; private set; }

        public AuditExportForm(string systemName, Collection<GameXml> glist)
        {
            this.systemName = systemName;
            this.cancelled = false;
            foreach (GameXml g in glist)
            {
                gamesList.Add(g);
            }
            InitializeComponent();
        }

        public AuditExportForm(Collection<SystemXml> slist)
        {
            this.cancelled = false;
            foreach (SystemXml s in slist)
            {
                systemsList.Add(s);
            }
            InitializeComponent();
        }

        /// <summary>
        /// Appends every selected system's section into sb with showMessages false, so per-system
        /// warnings are suppressed and no system closes the HTML document early. Returns true if at
        /// least one system produced output.
        /// </summary>
        private bool exportSystemsAudit(StringBuilder sb, string format)
        {
            bool hasResults = false;
            bool ret;

            foreach (SystemXml sys in systemsList)
            {
                if (sys.selected)
                {
                    Collection<GameXml> gList = sys.games;
                    ret = exportSystemAudit(gList, sys.name, sb, false, format); // we don't show messages since we want to show a global one when the end is reached
                    // Latches to true: if the first system returns true and the second false,
                    // hasResults stays true.
                    hasResults = hasResults ? true : ret;
                }
            }
            if (!hasResults)
            {
                // Shown once for the whole run, only when no selected system wrote anything.
                MessageBox.Show("Nothing to export!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                // The closing tags go here because exportSystemAuditHTML omits them when
                // showMessages is false.
                if (BaseWindow.RLUIini.auditlistexporter.Equals("HTML", StringComparison.InvariantCultureIgnoreCase))
                {
                    sb.AppendLine("</body></html>\r\n");
                }
            }
            return hasResults;
        }

        /// <summary>
        /// Checks that an exporter is configured, then scans the games for any "no" and any "yes"
        /// entry. It goes on only if a checked box matches an entry that exists, then hands off to
        /// the Text or HTML writer. Every early exit returns false without appending to sb.
        /// </summary>
        private bool exportSystemAudit(Collection<GameXml> gList, string sysName, StringBuilder sb, bool showMessages, string format)
        {
            if (BaseWindow.RLUIini.auditlistexporter == null || BaseWindow.RLUIini.auditlistexporter.Length == 0)
            {
                // This error is shown even when showMessages is false, so in a multi-system export
                // it can appear once per selected system.
                MessageBox.Show("You don't have an export format defined, please configure it in the RLUI tab", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            bool has_missing = false;
            bool has_have = false;

            foreach (GameXml sg in gList)
            {
                // Comparison ignores case; a found value other than "yes" or "no" counts toward
                // neither flag.
                has_missing = has_missing ? true : sg.found.Equals("no", StringComparison.InvariantCultureIgnoreCase);
                has_have = has_have ? true : sg.found.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
            }

            // An empty game list, or one with no "yes" or "no" values, ends here.
            if (!has_have && !has_missing)
            {
                if (showMessages) MessageBox.Show("Nothing to export!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            bool hasResults = false;
            // Example: only Missing is checked and every game is "yes", so has_missing is false
            // and nothing is exported for this system.
            if ((chkMissing.IsChecked.Value && has_missing) || (chkHave.IsChecked.Value && has_have))
            {
                hasResults = true;
            }
            
            if (!hasResults)
            {
                if (showMessages) MessageBox.Show("Nothing to export!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            // Any exporter value other than Text or HTML returns false with no message.
            if (BaseWindow.RLUIini.auditlistexporter.Equals("Text", StringComparison.InvariantCultureIgnoreCase))
            {
                return exportSystemAuditText(gList, sysName, sb, showMessages);
            }
            else if (BaseWindow.RLUIini.auditlistexporter.Equals("HTML", StringComparison.InvariantCultureIgnoreCase))
            {
                return exportSystemAuditHTML(gList, sysName, sb, showMessages, has_missing, has_have);
            }
            else {
                return false;
            }
        }

        
        /// <summary>
        /// Writes the style header only when sb is still empty, which in a multi-system export
        /// means the first system that reaches here. Each system then gets a rule, a heading and a
        /// table per checked list, with game names and descriptions HTML-encoded.
        /// </summary>
        private bool exportSystemAuditHTML(Collection<GameXml> gList, string sysName, StringBuilder sb, bool showMessages, bool has_missing, bool has_have)
        {
            if (sb.Length == 0)
            {
                sb.AppendLine("<html><head>");
                sb.AppendLine("<style type=\"text/css\">");
                sb.AppendLine("table.hovertable {");
                sb.AppendLine("font-family: verdana,arial,sans-serif;");
                sb.AppendLine("font-size:11px;");
                sb.AppendLine("color:#333333;");
                sb.AppendLine("border-width: 1px;");
                sb.AppendLine("border-color: #999999;");
                sb.AppendLine("border-collapse: collapse;}");
                sb.AppendLine("table.hovertable th {");
                sb.AppendLine("background-color:#c3dde0;");
                sb.AppendLine("border-width: 1px;");
                sb.AppendLine("padding: 8px;");
                sb.AppendLine("border-style: solid;");
                sb.AppendLine("border-color: #a9c6c9;}");
                sb.AppendLine("table.hovertable tr {");
                sb.AppendLine("background-color:#d4e3e5;}");
                sb.AppendLine("table.hovertable td {");
                sb.AppendLine("border-width: 1px;");
                sb.AppendLine("padding: 8px;");
                sb.AppendLine("border-style: solid;");
                sb.AppendLine("border-color: #a9c6c9;}");
                sb.AppendLine("</style></head>");
                sb.AppendLine("<body>\r\n");
            }

            sb.AppendLine("<hr>");
            sb.AppendLine("<h2 style='margin-bottom:0;'>" + sysName + "</h1><br>");
            GameXml game;

            if (chkMissing.IsChecked.Value)
            {
                sb.AppendLine("Missing List:<br>\r\n");
                // With no missing games, the heading is written but no table follows.
                if (has_missing)
                {
                    sb.AppendLine("<table width=\"100%\" class=\"hovertable\"><tr valign=\"top\"><th width='50%'>Rom Name</th><th width='50%'>Description</th></tr>");
                    foreach (GameXml gl in gList)
                    {
                        game = gl;
                        if (game.found.Equals("no", StringComparison.InvariantCultureIgnoreCase))
                            sb.AppendLine("<tr align=\"left\" valign=\"top\" onmouseover=\"this.style.backgroundColor='#ffff66';\" onmouseout=\"this.style.backgroundColor='#d4e3e5';\"><td>" + System.Net.WebUtility.HtmlEncode(game.name) + "</td><td>" + System.Net.WebUtility.HtmlEncode(game.description) + "</td></tr>\r\n");
                    }
                    sb.AppendLine("</table>\r\n<br>\r\n");
                }
            }
            if (chkHave.IsChecked.Value)
            {
                sb.AppendLine("Have List:<br>\r\n");
                // Same pattern as the missing section: the heading stays, and the table appears
                // only if some game is "yes".
                if (has_have)
                {
                    sb.AppendLine("<table width=\"100%\" class=\"hovertable\"><tr valign=\"top\"><th width='50%'>Rom Name</th><th width='50%'>Description</th></tr>");
                    foreach (GameXml gl in gList)
                    {
                        game = gl;
                        if (game.found.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
                            sb.AppendLine("<tr align=\"left\" valign=\"top\" onmouseover=\"this.style.backgroundColor='#ffff66';\" onmouseout=\"this.style.backgroundColor='#d4e3e5';\"><td>" + System.Net.WebUtility.HtmlEncode(game.name) + "</td><td>" + System.Net.WebUtility.HtmlEncode(game.description) + "</td></tr>\r\n");
                    }
                    sb.AppendLine("</table>\r\n<br>\r\n");
                }
            }
            // A single-system export ends the document here; in the multi-system path
            // exportSystemsAudit closes it instead.
            if (showMessages)
            {
                sb.AppendLine("</body></html>\r\n");
            }
            return true;
        }

        /// <summary>
        /// Writes a dashed banner with the system name, then plain lists of game names for each
        /// checked box. Unlike HTML, each heading and separator is written even when its list would
        /// be empty, and descriptions are left out.
        /// </summary>
        private bool exportSystemAuditText(Collection<GameXml> gList, string sysName, StringBuilder sb, bool showMessages)
        {
            sb.AppendLine("-------------------------------------------------------------------------------");
            sb.AppendLine(sysName);
            sb.AppendLine("-------------------------------------------------------------------------------");
            sb.AppendLine("");
            GameXml game;

            if (chkMissing.IsChecked.Value)
            {
                sb.AppendLine("Missing List:");
                sb.AppendLine("-----------------------------");
                foreach (GameXml gl in gList)
                {
                    game = gl;
                    if (game.found.Equals("no", StringComparison.InvariantCultureIgnoreCase))
                        sb.AppendLine(game.name);
                }
                // The blank line separates this section from the next list or the next system's
                // banner.
                sb.AppendLine("");
            }
            if (chkHave.IsChecked.Value)
            {
                sb.AppendLine("Have List:");
                sb.AppendLine("-----------------------------");
                foreach (GameXml gl in gList)
                {
                    game = gl;
                    if (game.found.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
                        sb.AppendLine(game.name);
                }
                sb.AppendLine("");
            }
            return true;

        }
        /// <summary>
        /// Requires at least one check box, builds the whole report in memory, asks for a file name
        /// matching the exporter, writes it and offers to open it.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // With neither box checked, the window stays open so the user can change the choice.
            if (!(chkMissing.IsChecked.Value || chkHave.IsChecked.Value))
            {
                // Atleast one of the export choices must be selected
                MessageBox.Show("Please select at least one option", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                bool has_content = false;
                // A non-null system name means the single-system constructor was used.
                if (systemName != null)
                {
                    has_content = exportSystemAudit(new Collection<GameXml>(gamesList), systemName, sb, true, BaseWindow.RLUIini.auditlistexporter);
                }
                else
                {
                    has_content = exportSystemsAudit(sb, BaseWindow.RLUIini.auditlistexporter);
                }
                // When nothing was produced, the warning has already been shown and the window
                // stays open.
                if (has_content)
                {
                    string newFileName = null;
                    // The dialog's extension and filter follow the configured exporter. If the
                    // user dismisses the dialog, newFileName stays null.
                    if (BaseWindow.RLUIini.auditlistexporter.Equals("Text", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Open SaveFileDialog to get the name of the output file
                        SaveFileDialog saveDlg = new SaveFileDialog();
                        saveDlg.DefaultExt = ".txt";
                        saveDlg.Filter = "Text File|*.txt";
                        saveDlg.InitialDirectory = FileUtils.getApplicationDirectory();
                        if (saveDlg.ShowDialog() == true)
                        {
                            newFileName = saveDlg.FileName;
                        }
                    }
                    else if (BaseWindow.RLUIini.auditlistexporter.Equals("HTML", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Open SaveFileDialog to get the name of the output file
                        SaveFileDialog saveDlg = new SaveFileDialog();
                        saveDlg.DefaultExt = ".html";
                        saveDlg.Filter = "HTML File|*.html";
                        saveDlg.InitialDirectory = FileUtils.getApplicationDirectory();
                        if (saveDlg.ShowDialog() == true)
                        {
                            newFileName = saveDlg.FileName;
                        }
                    }
                    if (newFileName != null)
                    {
                        // WriteAllText replaces any existing file at that path.
                        File.WriteAllText(newFileName, sb.ToString());
                        if (MessageBox.Show("Export complete, do you want to see the created file?", "Info", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                        {
                            // Hands the saved path to Process.Start so the file is opened as a
                            // document.
                            System.Diagnostics.Process.Start(newFileName);
                        }
                    }
                    // Reached whenever content was built, so the window also closes if the user
                    // cancelled the save dialog.
                    this.Close();
                }
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Lets the code that opened this window tell a cancel apart from a finished export.
            this.cancelled = true;
            this.Close();
        }

    }
}
