/*
 * Shows the save/load state keys of one emulator in a grid bound directly to the caller's StateKey
 * collection, with no copy made. The information panel above the grid names the emulator, explains
 * that up to ten slots map to the emulator's own state slots, and points to documentation for the
 * key-string syntax. Each row's header shows its one-based slot number.
 */
using System.Windows;
using RocketLauncher.UI.Entity;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for SaveStateForm.xaml
    /// </summary>
    public partial class SaveStateForm : Window
    {
        public ObservableCollection<StateKey> items;
        string emulator_name;
       

        public SaveStateForm(string emulator_name, ObservableCollection<StateKey> items)
        {
            // Stored before initInfoPanel runs, because the panel text embeds the emulator name.
            this.emulator_name = emulator_name;
            this.items = items;
            this.DataContext = this;
            InitializeComponent();

            initInfoPanel();

            // Databinding Source
            grdStates.ItemsSource = items;

        }

        private void initInfoPanel()
        {
            System.Windows.Documents.FlowDocument flDoc = new System.Windows.Documents.FlowDocument();

            System.Windows.Documents.Paragraph par1 = new System.Windows.Documents.Paragraph();
            par1.Inlines.Add(new System.Windows.Documents.Run("Setup Save/Load state keys for"));
            // The name is padded with spaces inside the bold run, because the runs on either side
            // have no space where they join.
            par1.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(" " + emulator_name + " ")));
            par1.Inlines.Add(new System.Windows.Documents.Run("on the table below. You can have up to 10 different Save/Load states, each of the slots should relate to a Save/Load slot on the emulator, so make sure you don't configure more slots than the ones your emulator supports."));

            System.Windows.Documents.Paragraph par2 = new System.Windows.Documents.Paragraph();
            par2.Inlines.Add(new System.Windows.Documents.Run("Each entry should contain strings as you'd send them through an Autohotkey script using functions like SendInput, you can read about it here:"));

            System.Windows.Documents.Paragraph par3 = new System.Windows.Documents.Paragraph();
            // The third paragraph holds only a hyperlink, whose visible text and target are the
            // same address.
            System.Windows.Documents.Hyperlink hyLink = new System.Windows.Documents.Hyperlink();
            hyLink.IsEnabled = true;
            hyLink.Inlines.Add(new System.Windows.Documents.Run("http://www.autohotkey.com/docs/commands/Send.htm"));
            hyLink.NavigateUri = new System.Uri("http://www.autohotkey.com/docs/commands/Send.htm");
            par3.Inlines.Add(hyLink);

            // Add paragraphs into the FlowDocument.
            flDoc.Blocks.Add(par1);
            flDoc.Blocks.Add(par2);
            flDoc.Blocks.Add(par3);


            pnlInfo.setFlowDoc(flDoc);
        }

        private void States_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so 1 is added: the first row shows "1" and the tenth shows
            // "10". LoadingRow also fires when a row container is reused, so the header is
            // recalculated each time.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

    }
}
