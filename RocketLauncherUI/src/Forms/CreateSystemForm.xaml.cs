/*
 * Dialog for defining a new game system. It copies the given systems into a list sorted by their
 * database index comparer, wraps that list in a NewGameSystem, and passes it to a view model that
 * drives the form. The view model's close request sets DialogResult, its error event shows a
 * message box, and callers read Result afterwards.
 */
using System.Windows;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Wizard.ViewModel;
using System.Collections.Generic;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for CreateSystemForm.xaml
    /// </summary>
    public partial class CreateSystemForm : Window
    {
        public bool cancelled { get; set; }

        private readonly CreateSystemPageViewModel _createsystemviewmodel;

        public CreateSystemForm(ObservableCollection<GameSystem> gameSystems_list)
        {
            // Sorting a copy leaves the caller's collection in its own order.
            List<GameSystem> allSystems = new List<GameSystem>();
            allSystems.AddRange(gameSystems_list);
            allSystems.Sort(GameSystem.getDatabaseIndexComparer());
            ObservableCollection<GameSystem> systemsToshow = new ObservableCollection<GameSystem>();
            foreach (GameSystem system in allSystems)
            {
                systemsToshow.Add(system);
            }

            NewGameSystem data = new NewGameSystem(systemsToshow);
            this.cancelled = true;
            // DataContext points at the form during InitializeComponent and is replaced by the
            // view model below, so the bindings end up on the view model.
            this.DataContext = this;
            InitializeComponent();
            _createsystemviewmodel = new CreateSystemPageViewModel(data);
            _createsystemviewmodel.RequestClose += this.OnViewModelRequestClose;
            _createsystemviewmodel.ErrorDetected += this.OnViewModelErrorDetected;
            this.DataContext = _createsystemviewmodel;
        }

        public NewGameSystem Result
        {
            get
            {
                return _createsystemviewmodel.Data;
            }
        }

        private void OnViewModelRequestClose(object sender, System.EventArgs e)
        {
            // For a window shown with ShowDialog, setting DialogResult closes it; the result is
            // true unless the view model's data is marked cancelled.
            this.DialogResult = !Result.cancelled;
        }

        private void OnViewModelErrorDetected(object sender, ErrorEventArgs e)
        {
            MessageBox.Show(e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
