/*
 * Loads a pipe-delimited log file into a grid and lets the user filter, inspect, export and copy
 * its entries. LoadLogFile parses the file into LogEntry objects and folds lines that do not start
 * a new entry into the previous one. It fills log_list, which the grid shows through a collection
 * view whose filter is LogFilter. The level, thread, search and exclude controls keep no state
 * here; their handlers only refresh that view, which reruns LogFilter over every entry. HTML
 * export and row copy work from the parsed entries, while CopyLog rereads the raw file named in
 * the path box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using RocketLauncher.UI.Entity;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Forms;
using System.IO;
using System.Windows.Data;
using log4net;
using System.Windows.Input;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    // Represents a log viewer panel
    /// </summary>
    public partial class LogViewerPanel : UserControl
    {
        /// <summary>
        /// Used only to record failures in HTML export and clipboard copying.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Holds every parsed entry, unfiltered. It is cleared and refilled on each load.
		/// </summary>
		private ObservableCollection<LogEntry> log_list = null;
        /// <summary>
        /// Wraps log_list for the grid. Calling Refresh on it reapplies LogFilter, which is how
        /// every filter control takes effect.
        /// </summary>
        private ICollectionView log_view = null;

        /// <summary>
        /// Static initializers run once, when the type is first used, so a later change to rlfolder
        /// does not change these two paths.
        /// </summary>
        private static String rl_log = BaseWindow.RLUIini.rlfolder + "\\RocketLauncher.log";
        private static String rl_dll_log = BaseWindow.RLUIini.rlfolder + "\\RocketLauncher.DLL.log";

        /// <summary>
        /// Constructor
        /// </summary>
        public LogViewerPanel()
        {
            this.log_list = new ObservableCollection<LogEntry>();
            // The selection handlers below call log_view.Refresh, and setting SelectedIndex in
            // this constructor can raise them, so the view is created before that happens.
            this.log_view = CollectionViewSource.GetDefaultView(this.log_list);
            this.log_view.Filter = new Predicate<object>(this.LogFilter);

            this.InitializeComponent();

            this.btLogPath.setClickHander(new EventHandler(this.LookupClick));

            // NaN makes the rows size to their content, so multi-line log data is not clipped.
            this.grdLog.RowHeight = Double.NaN;

            this.txtLogPath.Text = rl_log;

            // The list is still empty at this point, so no filtering runs while some of these
            // combos still have no selection.
            this.cboLoggingThread.SelectedIndex = 0;
            this.cboMaxLoggingLevel.SelectedIndex = 0;
            this.cboMinLoggingLevel.SelectedIndex = 0;

            this.grdLog.ItemsSource = this.log_view;
        }
        
        /// <summary>
        /// Handler for Refresh Log button clicked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshLog(object sender, RoutedEventArgs e)
        {
            this.LoadLogFile();
        }

        /// <summary>
        /// Loads rocketlauncher.log file into grid
        /// </summary>
        private void LoadLogFile()
        {
            // The list is cleared before any checks, so an empty path, a missing file or a read
            // error leaves the grid empty.
            this.log_list.Clear();
            string logFilePath = this.txtLogPath.Text.Trim();

            if (logFilePath.Length > 0)
            {
                try
                {
                    if (File.Exists(logFilePath))
                    {
                        List<LogEntry> newLogEntryList = new List<LogEntry>();
                        // ReadLines reads lazily, so I/O errors can surface inside the foreach and
                        // are caught by the handler below.
                        IEnumerable<String> sLines = File.ReadLines(logFilePath, Encoding.UTF8);
                        LogEntry currentLogEntry = null;

                        int index = 1;

                        foreach (String line in sLines)
                        {
                            String cleansedLine = line;
                            // Every U+FFFD replacement character on the line is swapped for the
                            // character with code 169.
                            if (cleansedLine.Contains("�"))
                            {
                                cleansedLine = cleansedLine.Replace('�', Convert.ToChar(169));
                            }
                            // An entry line has the fields timestamp, thread, level, elapsed time
                            // and data, separated by '|'.
                            string[] logValues = cleansedLine.Split(new char[] { '|' });

                            // A line with no '|' continues the current entry. Lines seen before
                            // the first entry are dropped because currentLogEntry is still null.
                            if (logValues.Length == 1)
                            {
                                // a line without log entry parts
                                string logData = cleansedLine.Trim();
                                // Blank lines and [code] / [/code] marker lines are skipped
                                // entirely, whatever their case.
                                if (logData.Length > 0 && !logData.Equals("[code]", StringComparison.OrdinalIgnoreCase) && !logData.Equals("[/code]", StringComparison.OrdinalIgnoreCase))
                                {
                                    // update the log data for current entry
                                    if (currentLogEntry != null)
                                    {
                                        String appendData = Environment.NewLine + logData;
                                        currentLogEntry.logData += appendData;
                                        currentLogEntry.fullLogData += appendData;
                                    }
                                }
                            }
                            else if (logValues.Length > 1)
                            {
                                LogEntry newLogEntry = null;
                                // new log entry
                                String timestamp = logValues[0].Trim();

                                // Only a first field with exactly three colons counts as a
                                // timestamp; for example "10:15:30:250" splits into four parts.
                                // Any other line that contains a pipe is appended whole, trimmed,
                                // to the current entry.
                                if(timestamp.Split(new char[] { ':' }).Length != 4)
                                {
                                    // not a timestamp... add to old entry
                                    // update the log data for current entry
                                    if (currentLogEntry != null)
                                    {
                                        String appendData = Environment.NewLine + cleansedLine.Trim();
                                        currentLogEntry.logData += appendData;
                                        currentLogEntry.fullLogData += appendData;
                                    }
                                }
                                else
                                {
                                    String logThread = logValues.Length > 1 ? logValues[1].Trim() : "";
                                    String logLevel = logValues.Length > 2 ? logValues[2].Trim() : "";
                                    String ellapsedTime = logValues.Length > 3 ? logValues[3].Trim() : "";
                                    // Missing trailing fields become empty strings, so a short
                                    // line still yields an entry.
                                    String logData = (logValues.Length > 4) ? logValues[4] : "";

                                    // Data is rejoined from field 4 onward. For example
                                    // "t|th|INFO|0|a|b" has six parts and gives the data "a|b".
                                    // Inner spacing around the pipes is kept and only the ends are
                                    // trimmed.
                                    if (logValues.Length > 5)
                                    {
                                        // log may have pipes in it
                                        logData = logValues[4];
                                        for (int i = 5; i < logValues.Length; i++)
                                        {
                                            logData += "|" + logValues[i];
                                        }
                                    }
                                    logData = logData.Trim();

                                    // The index counts entries from 1 in file order. Continuation
                                    // lines and skipped lines do not advance it.
                                    newLogEntry = new LogEntry(index, timestamp, logThread, logLevel, ellapsedTime, logData);

                                    // update the old entry with full log data
                                    if (currentLogEntry != null)
                                    {
                                        // Each entry is finalized only once the next entry starts,
                                        // so all of its continuation lines have already been
                                        // appended. The last entry is handled after the loop.
                                        currentLogEntry.updateLogData();
                                    }

                                    currentLogEntry = newLogEntry;

                                    // Entries are collected in a local list and only copied into
                                    // log_list after the whole file parses, so an exception
                                    // mid-read leaves the grid empty rather than partly filled.
                                    newLogEntryList.Add(newLogEntry);
                                    index++;
                                }
                            }
                        }

                        if (currentLogEntry != null)
                        {
                            currentLogEntry.updateLogData();
                        }

                        foreach (LogEntry newLogEntry in newLogEntryList)
                        {
                            this.log_list.Add(newLogEntry);
                        }
                    }
                    else
                    {
                        MessageBox.Show("File " + logFilePath + " doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in existence checking, reading or parsing is reported here. The
                    // list stays empty.
                    MessageBox.Show("Couldn't load log file : " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            // The view is refreshed on every path, including an empty path or a failed load.
            this.log_view.Refresh();
        }

        /// <summary>
        /// Filter for the Log entries
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool LogFilter(Object item)
        {
            // Level index 0 counts as no limit. A zero min becomes Int32.MinValue and a zero max
            // becomes Int32.MaxValue. For example, min 0 and max 3 pass every entry with an index
            // up to 3.
            LogEntry logEntry = item as LogEntry;

            // check logging level
            String minLogLevel = ((ComboBoxItem)this.cboMinLoggingLevel.SelectedValue).Content.ToString();
            String maxLogLevel = ((ComboBoxItem)this.cboMaxLoggingLevel.SelectedValue).Content.ToString();

            int minLogLevelIndex = LogEntry.getLogLevelIndex(minLogLevel);
            int maxLogLevelIndex = LogEntry.getLogLevelIndex(maxLogLevel);

            if (minLogLevelIndex != 0 || maxLogLevelIndex != 0)
            {
                // if both are NONE, don't filter by log level
                minLogLevelIndex = (minLogLevelIndex == 0) ? Int32.MinValue : minLogLevelIndex;
                maxLogLevelIndex = (maxLogLevelIndex == 0) ? Int32.MaxValue : maxLogLevelIndex;

                // When min exceeds max, no level filtering happens at all.
                // validateLoggingLevelComboSelection shows the warning icon for that case instead.
                if (minLogLevelIndex <= maxLogLevelIndex)
                {
                    int logIndex = logEntry.logLevelIndex;
                    if (logIndex < minLogLevelIndex || logIndex > maxLogLevelIndex)
                    {
                        return false;
                    }

                }
            }

            // check logging thread
            String logThreadFilter = ((ComboBoxItem)this.cboLoggingThread.SelectedValue).Tag.ToString();
            // The thread filter comes from the selected item's Tag rather than its text. An empty
            // Tag lets every thread through. Otherwise the match is exact, ignoring case.
            if(logThreadFilter.Length > 0)
            {
                if (!logEntry.logThread.Equals(logThreadFilter, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            // exclude text
            String excludeText = this.txtLogExcludeText.Text.Trim();
            // The exclude test runs before the search test, so an entry that matches both is
            // hidden. Both tests are case-insensitive substring checks on fullLogData, including
            // continuation lines.
            if (excludeText.Length > 0)
            {
                if (logEntry.fullLogData.IndexOf(excludeText, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return false;
                }
            }

            // search text
            String searchText = this.txtLogText.Text.Trim();
            // With no search text, every entry that passed the earlier checks is shown.
            if (searchText.Length > 0)
            {
                return logEntry.fullLogData.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;
            } 
            
            return true;
        }

        /// <summary>
        /// Event handler for Log Data text box key up event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLogText_KeyUp(object sender, KeyEventArgs e)
        {
            // The filter reruns on every key release, so results update while typing.
            this.log_view.Refresh();
        }

        /// <summary>
        /// Event handler for Selected index changed for min. log level combo box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboMinLoggingLevel_SelectionChanged(System.Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Validation runs before the refresh so the warning icon matches the selection the
            // filter is about to use.
            this.validateLoggingLevelComboSelection();
            this.log_view.Refresh();
        }

        /// <summary>
        /// Event handler for Selected index changed for max. log level combo box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboMaxLoggingLevel_SelectionChanged(System.Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.validateLoggingLevelComboSelection();
            this.log_view.Refresh();
        }

        /// <summary>
        /// Event handler for Selected index changed for logging thread combo box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboLoggingThread_SelectionChanged(System.Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.log_view.Refresh();
        }

        /// <summary>
        /// Validates the selected value from min/max logging level combo box
        /// </summary>
        private void validateLoggingLevelComboSelection()
        {
            // The null check is needed because the constructor selects the max combo before the
            // min combo. During that first SelectionChanged the min combo has no value yet. The
            // level logic mirrors LogFilter, including index 0 meaning no limit.
            if (this.cboMinLoggingLevel.SelectedValue != null && this.cboMaxLoggingLevel.SelectedValue != null)
            {
                String minLogLevel = ((ComboBoxItem)this.cboMinLoggingLevel.SelectedValue).Content.ToString();
                String maxLogLevel = ((ComboBoxItem)this.cboMaxLoggingLevel.SelectedValue).Content.ToString();

                int minLogLevelIndex = LogEntry.getLogLevelIndex(minLogLevel);
                int maxLogLevelIndex = LogEntry.getLogLevelIndex(maxLogLevel);

                if (minLogLevelIndex != 0 || maxLogLevelIndex != 0)
                {
                    // if both are NONE, don't filter by log level
                    minLogLevelIndex = (minLogLevelIndex == 0) ? Int32.MinValue : minLogLevelIndex;
                    maxLogLevelIndex = (maxLogLevelIndex == 0) ? Int32.MaxValue : maxLogLevelIndex;

                    if (minLogLevelIndex > maxLogLevelIndex)
                    {
                        // Shown only when both limits are set and min is above max; LogFilter then
                        // ignores levels.
                        this.imgValidate.Visibility = Visibility.Visible;
                        return;
                    }
                }

                this.imgValidate.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Opens log entry detail window
        /// </summary>
        /// <param name="le"></param>
        private void ViewLogEntryDetail(LogEntry le)
        {
            // The detail form is modal and owned by the hosting window. It shows fullLogData, the
            // entry's text including its continuation lines.
            LogEntryForm lef = new LogEntryForm(le.fullLogData);
            lef.Owner = Window.GetWindow(this);
            lef.ShowDialog();
        }

        /// <summary>
        /// Event handler for data grid mouse double click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdLog_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicks on headers, scrollbars or empty space are ignored. Only a click on a
            // cell, or on an element directly inside one, with exactly one row selected opens the
            // detail form.
            IInputElement mouseOverElement = e.MouseDevice.DirectlyOver;

            if (mouseOverElement != null && mouseOverElement is FrameworkElement)
            {
                
                if ((mouseOverElement as FrameworkElement) is DataGridCell || ((mouseOverElement as FrameworkElement).Parent is DataGridCell))
                {
                    DataGrid dg = sender as DataGrid;
                    if (dg != null && dg.SelectedItems != null && dg.SelectedItems.Count == 1)
                    {
                        LogEntry le = dg.SelectedItem as LogEntry;
                        if (le != null)
                        {
                            this.ViewLogEntryDetail(le);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for LookUp button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LookupClick(Object sender, EventArgs e)
        {
            // Only a LookupButton sender triggers the file search, and the search starts in the
            // launcher folder. A null or empty result leaves the path box and grid unchanged.
            if(sender is LookupButton)
            {
                String logFile = BaseWindow.findFile(BaseWindow.RLUIini.rlfolder, ".log", "Log File|*.log", BaseWindow.RLUIini.rlfolder, false);
                
                if (logFile != null && logFile.Length > 0)
                {
                    this.txtLogPath.Text = logFile;
                    this.LoadLogFile();
                }
            }
        }

        /// <summary>
        /// Handler for Export HTML button clicked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportHTML(object sender, RoutedEventArgs e)
        {
            // The export iterates log_list, so it writes every parsed entry, not only those the
            // current filters show. An empty list reports an error instead of opening the dialog.
            StringBuilder html = new StringBuilder();
            if (this.log_list.Count > 0)
            {
                Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();

                dialog.DefaultExt = ".html";
                dialog.Filter = "HTML File|*.html";

                // Show save file dialog box
                Nullable<bool> result = dialog.ShowDialog();

                // Process save file dialog box results
                if (result.GetValueOrDefault() && result != null)
                {
                    // The page is built only after the user confirms a file name, with fixed table
                    // styling followed by one row per entry from exportToHTML.
                    string filename = dialog.FileName;

                    html.AppendLine("<html><head>");
                    html.AppendLine("<style type=\"text/css\">");
                    html.AppendLine("table.hovertable {");
                    html.AppendLine("font-family: verdana,arial,sans-serif;");
                    html.AppendLine("font-size:11px;");
                    html.AppendLine("color:#333333;");
                    html.AppendLine("border-width: 1px;");
                    html.AppendLine("border-color: #999999;");
                    html.AppendLine("border-collapse: collapse;}");

                    html.AppendLine("table.hovertable th {");
                    html.AppendLine("background-color:#c3dde0;");
                    html.AppendLine("border-width: 1px;");
                    html.AppendLine("padding: 8px;");
                    html.AppendLine("border-style: solid;");
                    html.AppendLine("border-color: #a9c6c9;}");

                    html.AppendLine("table.hovertable tr {");
                    html.AppendLine("background-color:#d4e3e5;}");
                    html.AppendLine("table.hovertable td {");
                    html.AppendLine("border-width: 1px;");
                    html.AppendLine("padding: 8px;");
                    html.AppendLine("border-style: solid;");
                    html.AppendLine("border-color: #a9c6c9;}");
                    html.AppendLine("</style></head>");

                    html.AppendLine("<body><table width=\"100%\" class=\"hovertable\"><tr valign=\"top\"><th>Timestamp</th><th>Thread</th><th>Level</th><th>Diff.</th><th>Log Data</th></tr>");

                    foreach (LogEntry le in this.log_list)
                    {
                        String row = le.exportToHTML();
                        html.AppendLine(row);
                    }

                    html.AppendLine("</table></body></html>");

                    try
                    {
                        // StreamWriter with a path overwrites any existing file, and any write
                        // failure is logged and reported.
                        using (StreamWriter fs = new StreamWriter(filename))
                        {
                            fs.Write(html);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Error exporting log to HTML", ex);
                        MessageBox.Show("Couldn't export log file : " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show("Log is empty", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Copy row data to clip board
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdLog_CopyingRowClipboardContent(object sender, DataGridRowClipboardEventArgs e)
        {
            try
            {
                if (sender is DataGrid)
                {
                    DataGrid dg = (DataGrid)sender;
                    // Builds one line from the row's entry and replaces the whole row content
                    // with a single cell in the first column.
                    LogEntry le = e.Item as LogEntry;

                    // Padding aligns copied rows. The level is padded on the left to 8 characters
                    // ("INFO" becomes "    INFO"), and the elapsed time is padded on the right to
                    // 6 ("12" becomes "12    "). Longer values are left as they are.
                    if (le != null)
                    {
                        String logLevel = le.logLevel;
                        while(logLevel.Length < 8)
                        {
                            logLevel = " " + logLevel;
                        }

                        String ellapsedTime = le.ellapsedTime;
                        while (ellapsedTime.Length < 6)
                        {
                            ellapsedTime += " ";
                        }

                        String reqData = le.timestamp + " | " + le.logThread + " | " + logLevel + "  | " + ellapsedTime + " | ";
                        // fullLogData is used so multi-line entries copy with their continuation
                        // lines.
                        reqData += le.fullLogData;

                        e.ClipboardRowContent.Clear();
                        e.ClipboardRowContent.Add(new DataGridClipboardCellContent(e.Item, dg.Columns[0], reqData));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("Error copying logviewer grid data to clipboard", ex);
                MessageBox.Show("Error copying data to clipboard - " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Handler for Copy Log button clicked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyLog(object sender, RoutedEventArgs e)
        {
            // The clipboard is cleared first. An empty path or a missing file then leaves it empty
            // with no message shown.
            Clipboard.Clear();

            String logFilePath = this.txtLogPath.Text.Trim();

            if (logFilePath.Length > 0)
            {
                if (File.Exists(logFilePath))
                {
                    try
                    {
                        IEnumerable<String> sLines = File.ReadLines(logFilePath, Encoding.UTF8);
                        StringBuilder sb = new StringBuilder();
                        String line;
                        foreach (String sLine in sLines)
                        {
                            // trim line
                            line = sLine.TrimEnd();
                            // The raw file is copied line by line with trailing whitespace
                            // removed. No filters or parsing are applied.
                            sb.AppendLine(line);
                        }
                        Clipboard.SetText(sb.ToString());
                        MessageBox.Show("Log contents copied to clipboard", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Error copying log file to clipboard", ex);
                        MessageBox.Show("Couldn't copy log file : " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for Log Exclude text box key up event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLogExcludeText_KeyUp(object sender, KeyEventArgs e)
        {
            this.log_view.Refresh();
        }

        /// <summary>
        /// The file's existence is checked before the path box is changed, so a missing file leaves
        /// the current path and grid as they were.
        /// </summary>
        private void LoadRLlog(object sender, RoutedEventArgs e)
        {
            if (File.Exists(rl_log))
            {
                this.txtLogPath.Text = rl_log;
                this.LoadLogFile();
            }
            else
            {
                MessageBox.Show("File '" + rl_log + "' doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same behaviour as LoadRLlog, for the DLL log path.
        /// </summary>
        private void LoadRLDLLlog(object sender, RoutedEventArgs e)
        {
            if (File.Exists(rl_dll_log))
            {
                this.txtLogPath.Text = rl_dll_log;
                this.LoadLogFile();
            }
            else
            {
                MessageBox.Show("File '" + rl_dll_log + "' doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
