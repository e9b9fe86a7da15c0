/*
 * Shows the details of one Module in a window bound to itself, with a help text panel and
 * hyperlinks that start an outside process. The constructor stores the module, sets the
 * DataContext and loads the markup, then fills pnlInfo, which needs both the module and the loaded
 * controls.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;
using System.Windows.Forms;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for ModuleInfoForm.xaml
    /// </summary>
    public partial class ModuleInfoForm : Window
    {

        public Module module { get; set; }


        public ModuleInfoForm(Module module)
        {
            this.module = module;

            this.DataContext = this;

            InitializeComponent();

            initInfoPanel();
        }

        /// <summary>
        /// Sets a help flow document to the infopanel
        /// </summary>
        private void initInfoPanel()
        {

            FlowDocument mainFlowDocument = new FlowDocument();
            Paragraph paragraph1 = new Paragraph();
            // The constructor's module must not be null, since its name is read here.
            paragraph1.Inlines.Add(new Run("You can check all the information relative to the " + module.name + " module below."));
            Paragraph paragraph2 = new Paragraph();
            paragraph2.Inlines.Add(new Run("Please be aware that all the date/times are retrieved from your filesystem so depending on how you got the file they might change."));
            mainFlowDocument.Blocks.Add(paragraph1);
            mainFlowDocument.Blocks.Add(paragraph2);
            pnlInfo.setFlowDoc(mainFlowDocument);
        
        }

        private void Hyperlink_RequestNavigate_1(object sender, RequestNavigateEventArgs e)
        {
            // Starts a process for the link's absolute URI and marks the event handled so the
            // navigate request is not routed further.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }



    
    }
}
