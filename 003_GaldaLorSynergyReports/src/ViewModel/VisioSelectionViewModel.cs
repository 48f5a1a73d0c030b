/*
 * Lets the user tick storage systems in a list and pick front, rear and logical views, then hands
 * the chosen systems, the project and the scenario to one of two diagram generators. The view
 * supplies the ListView, and a command reads that list's item check boxes when it runs. The three
 * view flags are copied into static settings on the chosen generator's VisioEngine just before its
 * RunVisioOutput is called. The Visio command validates the selection more strictly and runs the
 * generator on a background thread; the Aspose command applies a shorter check and runs on the
 * calling thread. Change notifications all go out through one PropertyChanged event.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Reports.VisioGenerator;
using System.Windows.Media;
using AsposeVisioGenerator = GaldaLor.Synergy.Reports.AsposeVisioGenerator;



namespace GaldaLor.Synergy.Reports.ViewModel
{
    public class VisioSelectionViewModel : IHaveOnPropertyChangedMethod, INotifyPropertyChanged, IHaveOnExtendedPropertyChangedMethod
    {
        /// <summary>
        /// Backs StorageSystems; project and scenario are only passed on to the generators.
        /// </summary>
        private ScenarioModel model;
        private Project project;
        private ScenarioMetadata scenario;
        private ComposableCommand _asposeGeneratecommand;
        private ComposableCommand _visioGeneratecommand;
        private ListView _myListView;
        private bool _isFrontView;
        private bool _isRearView;
        private bool _isLogicalView;
        public ComposableCommand AsposeGenerateCommand
        {
            get { return _asposeGeneratecommand; }
            private set { _asposeGeneratecommand = value; }
        }

        public ComposableCommand VisioGenerateCommand
        {
            get { return _visioGeneratecommand; }
            private set { _visioGeneratecommand = value; }
        }

        public VisioSelectionViewModel(ScenarioModel model, Project project, ScenarioMetadata scenario)
        {
            // InitializeAspects runs before the fields below are assigned, so an override sees
            // model, project and scenario as null.
            InitializeAspects();
            this.model = model;
            this.project = project;
            this.scenario = scenario;
            AttachCommands();
        }

        protected virtual void InitializeAspects()
        {
        }

        /// <summary>
        /// Called only from the constructor, and the private setters mean the two commands are set
        /// only here.
        /// </summary>
        private void AttachCommands()
        {
            AsposeGenerateCommand = new ComposableCommand(ShowAsposeSelectionDialog);
            VisioGenerateCommand = new ComposableCommand(ShowVisioSelectionDialog);
        }
        #region Visio View
        private void ShowVisioSelectionDialog()
        {
            ObservableCollection<StorageSystem> selectedSystems = new ObservableCollection<StorageSystem>();
            // Each item needs a generated container laid out as Border, then ContentPresenter,
            // then Grid holding a CheckBox named chk1. Any other shape makes a cast or the
            // IsChecked read throw, as does a checkbox left in the indeterminate (null) state.
            for (int i = 0; i < this.MyListView.Items.Count; i++)
            {
                ListBoxItem myListBoxItem = (ListBoxItem)(this.MyListView.ItemContainerGenerator.ContainerFromIndex(i));
                Border border = (Border)VisualTreeHelper.GetChild(myListBoxItem, 0);
                ContentPresenter myContentPresenter = (ContentPresenter)VisualTreeHelper.GetChild(border, 0);
                Grid aGrid = (Grid)VisualTreeHelper.GetChild(myContentPresenter, 0);
                CheckBox aCheckBox = aGrid.FindName("chk1") as CheckBox;
                if (aCheckBox.IsChecked.Value)
                {
                    // Items[i] is the data item behind the i-th container, so the shared index
                    // ties each checkbox to its StorageSystem.
                    selectedSystems.Add((StorageSystem)MyListView.Items[i]);
                }
            }
            // A false result ends the command with nothing generated; any needed message has
            // already been shown.
            if (CheckSelectionAndDisplayDialogs(selectedSystems))
            {
                // The flags go into static settings on VisioEngine instead of being passed as
                // arguments, so they must be set before the worker thread starts.
                VisioEngine.IsFrontView = IsFrontView;
                VisioEngine.IsRearView = IsRearView;
                VisioEngine.IsLogicalView = IsLogicalView;
                // Systems with no known platform are only reported here, not removed; the whole
                // selectedSystems collection still goes to the generator.
                var _storageSystems = selectedSystems.Where(s => s.BoundPlatformIfKnown == null);

                if (IsFrontView || IsRearView)
                {
                    if (_storageSystems.Count() > 0)
                    {
                        string systemsName = string.Empty;
                        // Each name gets a trailing ", ", which Trim then Trim(',') strip: "A, B,
                        // " becomes "A, B," and then "A, B".
                        _storageSystems.ToList().ForEach(s => systemsName += s.GetStorageSystemName() + ", ");
                        Interaction.MsgBox("Product database lacks details for platform hence Front/Rear view could not be generated for following systems: " + systemsName.Trim().Trim(','));
                    }
                }

                // Apartment state can only be set before Start, hence the order; IsBackground lets
                // the process exit without waiting for this thread.
                Thread t = new Thread(() => VisioEngine.RunVisioOutput(selectedSystems, project, scenario));
                t.SetApartmentState(ApartmentState.STA);
                t.IsBackground = true;
                t.Start();
            }
        }

        /// <summary>
        /// Returns true only when at least one system is ticked and at least one view is chosen,
        /// unless a rear or logical view is asked for while any ticked system is E-Series. Only
        /// that case shows a message. For example, front view alone with an E-Series system passes,
        /// but adding the logical view fails. An empty selection or no chosen view returns false
        /// silently.
        /// </summary>
        private bool CheckSelectionAndDisplayDialogs(ObservableCollection<StorageSystem> selectedSystems)
        {
            if (selectedSystems.Any())
            {
                if (IsFrontView || IsRearView || IsLogicalView)
                {

                    if (IsRearView || IsLogicalView)
                    {
                        if (selectedSystems.Any(s => s.IsESeries()))
                        {
                            Interaction.MsgBox("Rear Views and Logical Views cannot be generated for E-Series systems");
                            return false;
                        }
                    }


                    return true;
                }
            }
            return false;
        }
        #endregion
        #region Aspose OpenXML View
        private void ShowAsposeSelectionDialog()
        {
            ObservableCollection<StorageSystem> selectedSystems = new ObservableCollection<StorageSystem>();
            for (int i = 0; i < this.MyListView.Items.Count; i++)
            {
                ListBoxItem myListBoxItem = (ListBoxItem)(this.MyListView.ItemContainerGenerator.ContainerFromIndex(i));
                Border border = (Border)VisualTreeHelper.GetChild(myListBoxItem, 0);
                ContentPresenter myContentPresenter = (ContentPresenter)VisualTreeHelper.GetChild(border, 0);
                Grid aGrid = (Grid)VisualTreeHelper.GetChild(myContentPresenter, 0);
                CheckBox aCheckBox = aGrid.FindName("chk1") as CheckBox;
                if (aCheckBox.IsChecked.Value)
                {
                    selectedSystems.Add((StorageSystem)MyListView.Items[i]);
                }
            }


            // This is the same gate as CheckSelectionAndDisplayDialogs but without the E-Series
            // test, and a failed check shows no message.
            if (selectedSystems.Any())
            {
                if (IsFrontView || IsRearView || IsLogicalView)
                {
                    AsposeVisioGenerator.VisioEngine.IsFrontView = IsFrontView;
                    AsposeVisioGenerator.VisioEngine.IsRearView = IsRearView;
                    AsposeVisioGenerator.VisioEngine.IsLogicalView = IsLogicalView;

                    var _storageSystems = selectedSystems.Where(s => s.BoundPlatformIfKnown == null);

                    if (IsFrontView || IsRearView)
                    {
                        if (_storageSystems.Count() > 0)
                        {
                            string systemsName = string.Empty;
                            _storageSystems.ToList().ForEach(s => systemsName += s.GetStorageSystemName() + ", ");
                            Interaction.MsgBox("Product database lacks details for platform hence Front/Rear view could not be generated for following systems: " + systemsName.Trim().Trim(','));
                        }
                    }
                    // Runs synchronously on the calling thread, so the command's caller waits
                    // until the output finishes.
                    AsposeVisioGenerator.VisioEngine.RunVisioOutput(selectedSystems, project, scenario);
                }
            }

        }
        #endregion



        /// <summary>
        /// Must be assigned by the view before either command runs, since both selection loops read
        /// its items and containers.
        /// </summary>
        [AutoNotifyPropertyChanged]
        public ListView MyListView
        {
            get { return _myListView; }
            set { _myListView = value; }
        }
        /// <summary>
        /// Reads through to the model on each access, so it always returns the model's current
        /// collection.
        /// </summary>
        public INotifiableCollection<StorageSystem> StorageSystems { get { return model.StorageSystems; } }
        [AutoNotifyPropertyChanged]
        public bool IsFrontView
        {
            get { return _isFrontView; }
            set
            {
                _isFrontView = value;
            }
        }
        [AutoNotifyPropertyChanged]
        public bool IsRearView
        {
            get { return _isRearView; }
            set
            {
                _isRearView = value;
            }
        }
        [AutoNotifyPropertyChanged]
        public bool IsLogicalView
        {
            get { return _isLogicalView; }
            set
            {
                _isLogicalView = value;
            }
        }
        #region "INotifyProperyChanged Support"
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
        public event PropertyChangedEventHandler PropertyChanged;

        [SuppressMessage("Microsoft.Design", "CA1033", MessageId = "The IHaveOnPropertyChangedMethodCorrect interface and the IHaveOnPropertyChanged attribute are private - this is safe!", Justification = "See Message")]
        void IHaveOnPropertyChangedMethod.OnPropertyChanged(String propertyName) { }

        /// <summary>
        /// With no subscribers the event field is null and the method does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            return;
        }
        /// <summary>
        /// Forwards to the public event, so subscribers through the interface and direct
        /// subscribers share one handler list.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
        }
        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, Object originalValue)
        { }
        protected virtual void OnExtendedPropertyChanged(string propertyName, Object originalValue)
        {
            // Delegates with a null alternative description.
            OnExtendedPropertyChanged(propertyName, originalValue, null);
        }
        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, Object originalValue, string alternativeDescription)
        { }
        protected virtual void OnExtendedPropertyChanged(string propertyName, Object originalValue, string alternativeDescription)
        {
            // Extended notifications travel on the same PropertyChanged event; a handler can check
            // whether the args are ExtendedPropertyChangedEventArgs to read the original value.
            if (PropertyChanged != null) PropertyChanged(this, new ExtendedPropertyChangedEventArgs(propertyName, originalValue, alternativeDescription));
        }
        #endregion
    }
}
