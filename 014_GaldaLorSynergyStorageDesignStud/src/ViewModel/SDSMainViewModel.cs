using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;

using PostSharp;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Plugin;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    [Export(typeof(IGetImporterPluginResultsSDS))]
    [AutoNotifyPropertyChanged]
    public partial class SDSMainViewModel : IControlOverallNavigation, INavigateToEditor, IWeakEventListener, IGetImporterPluginResultsSDS
    {
        private readonly ScenarioModel model;
        private readonly CommandBindingCollection commandBindings;
        private readonly MessagesViewModel messages;
        private readonly ViewModelFactory viewModelFactory;

        // Importer
        private Window dialogParentWindow; // The main window that opened the dialog, used to disable and enable ourselves
        /// <summary>
        /// The instance itself from the scenario constructor; the MEF-made instance gets the one
        /// passed to SDSResult.
        /// </summary>
        private SDSMainViewModel mainView; // Override view for the plugin

        public CommandBindingCollection CommandBindings { get { return commandBindings; } }
        public ScenarioModel ScenarioModel { get { return model; } }

        public MessagesViewModel MessagesViewModel { get { return messages; } }

        private UserControl currentWelcomeView;
        private Visibility welcomePageVisibility;

        public UserControl CurrentWelcomeView
        {
            get { return currentWelcomeView; }
            set { currentWelcomeView = value; OnPropertyChanged("CurrentWelcomeView"); }
        }

        public SDSDisplayViewModel DisplayViewModel { get; private set; }

        public BaseNavigationViewModel NavigationViewModel { get; set; }

        public HomeNavigationViewModel HomeNavigationViewModel { get; private set; }

        [AlsoNotifyForDerivedProperties(new[] { "DisplayPageVisibility" })]
        public Visibility WelcomePageVisibility
        {
            get { return welcomePageVisibility; }
            set
            {
                welcomePageVisibility = value;
                OnPropertyChanged("WelcomePageVisibility");
                OnPropertyChanged("DisplayPageVisibility");
            }
        }

        public Visibility DisplayPageVisibility {
            get {
                // The welcome and display pages are shown one at a time: one is Visible exactly
                // when the other is Collapsed.
                return WelcomePageVisibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public ComposableCommand ToggleMessagesListVisibilityCommand { get; private set; }

        public ComposableCommand NavigateImporterCommand { get; private set; }

        public GridLength DisplayColumnWidth { get; set; }

        public GridLength NavigationColumnWidth { get; set; }

        public GridLength DisplayRowHeight { get; set; }

        public GridLength MessagesRowHeight { get; set; }

        public Visibility NavigationPageVisibility {
            get { return navigationPage; }
            set {
                navigationPage = value;
                SetColumnWidths();
            }
        }

        [AlsoNotifyForDerivedProperties(new[] { "MessagesListExpanderArrow" })]
        public Visibility MessagesListVisibility { 
            get { return messagesListVisibility; }
            set {
                messagesListVisibility = value;
                SetRowHeights();
                // The unwoven aspect raises nothing for the list, its arrow and the row heights.
                OnPropertyChanged(string.Empty);
            }
        }

        public string MessagesListExpanderArrow {
            // https://developer.mozilla.org/en-US/docs/Web/SVG/Tutorial/Paths – similar to postscript
            get {
                // Path data for the arrow glyph: it points up while the list is collapsed and down
                // while it is shown.
                return MessagesListVisibility == Visibility.Collapsed
                    ? "M 2 10 L 10 10 L 6 5 Z"
                    : "M 2 5 L 6 10 L 10 5 Z";
            }
        }

        /// <summary>
        ///   Updates the current state of the {DisplayColumnWidth} and
        ///   {NavigationColumnWidth} properties.
        /// </summary>
        private void SetColumnWidths()
        {
            // Both widths are the same whatever NavigationPageVisibility holds: the navigation
            // column sizes to its content and the display takes the rest.
            NavigationColumnWidth = new GridLength(0, GridUnitType.Auto);
            DisplayColumnWidth = new GridLength(1, GridUnitType.Star);
        }

        /// <summary>
        ///   Updates the current state of the {DisplayRowHeight} and
        ///   {MessagesRowHeight} properties.
        /// </summary>
        private void SetRowHeights()
        {
            // Showing the list restores the sizes saved at the last collapse; collapsing first
            // saves the current heights so a user-dragged splitter keeps its place.
            if (MessagesListVisibility == Visibility.Visible)
            {
                DisplayRowHeight = previousDisplayRowHeight;
                MessagesRowHeight = previousMessagesRowHeight;
                return;
            }

            previousDisplayRowHeight = DisplayRowHeight;
            previousMessagesRowHeight = MessagesRowHeight;
            DisplayRowHeight = new GridLength(1, GridUnitType.Star);
            MessagesRowHeight = new GridLength(0, GridUnitType.Pixel);
        }

        /// <summary>
        /// Initial split when the list is first shown: display 3* and messages 2*, that is 60% and
        /// 40% of the height.
        /// </summary>
        private GridLength previousDisplayRowHeight = new GridLength(3, GridUnitType.Star);
        private GridLength previousMessagesRowHeight = new GridLength(2, GridUnitType.Star);

        Visibility navigationPage;
        private Visibility messagesListVisibility = Visibility.Collapsed;


        private void SetMessagesListSplitterInitialStateAndRowHeights()
        {
            ToggleMessagesListVisibilityCommand = new ComposableCommand(ToggleMessagesListVisibility);
            // We need ToggleMessagesListVisibility to be working before we set the initial state of MessagesListVisibility
            // because the ideal result would be if do not have to use Magic Numbers for the initial size (the previous* values).
            DisplayRowHeight = previousDisplayRowHeight;
            MessagesRowHeight = previousMessagesRowHeight;
            MessagesListVisibility = Visibility.Collapsed;
        }

        public ObservableCollection<BreadCrumb> BreadCrumbs { get; set; }
        public ObservableCollection<BreadCrumb> Shortcuts { get; set; }

        public Dictionary<string, Object> PreservedTreeViewState { get; set; } // Tree state: Any tree state that should be preserved has a key name and a selected object (Item can be null) key that is saved here.

        public ICollectionView FilteredMessageSummary { get; private set; }

        public SDSMainViewModel(ScenarioModel model)
        {
            this.model = model;
            mainView = this;
            messages = new MessagesViewModel(this);
            viewModelFactory = new ViewModelFactory(this, true);
            CreateFilteredMessageSummary();
            commandBindings = new CommandBindingCollection();

            // Create Common UI components
            BreadCrumbs = new ObservableCollection<BreadCrumb>();
            Shortcuts = new ObservableCollection<BreadCrumb>();
            PreservedTreeViewState = new Dictionary<string, object>();
            // NavigateToHomeView must run before AddHomeBreadCrumb, because the Home crumb's menu
            // items are read from the HomeNavigationViewModel that it creates.
            NavigateToHomeView();
            AddHomeBreadCrumb();

            // Needs model and runs before undo tracking starts, so the default jobs cannot be
            // undone.
            AddDefaultCronJobs();

            // This creates ToggleMessagesListVisibilityCommand, so it must run before any binding
            // uses the command.
            SetMessagesListSplitterInitialStateAndRowHeights();
            HookUpUndoBindingsAndStartUndoFramework();
			AttachCommands();

		    this.model.CollectionChanged += ModelCollectionChanged;
        }

        public ViewModelFactory ViewModelFactory { get { return viewModelFactory; } }

        private void AttachCommands()
        {
            NavigateImporterCommand = new ComposableCommand((param) => NavigateImporterView(param));
        }

        // Please work around the limitation of the plugin interface by paying
        // attention to this comment :)
        public SDSMainViewModel()
        {
        }

        #region Implementation of IGetImporterPluginResults

        // Import plugin "GaldaLor's Generic Importer"
        private void NavigateImporterView(object param)
        {
            // Get our parent window
            dialogParentWindow = Window.GetWindow(param as DependencyObject);

             // Disable us while the dialog is up
            if (dialogParentWindow != null)
            {
                dialogParentWindow.IsEnabled = false;
            }

            ImporterPluginDefinition plugin = new ImporterPluginDefinition();
            // The order of these arguments is what SDSResult reads back: index 1 must be the
            // window and index 2 this view model. The parameter is the element that raised the
            // command; the importer and SDSResult cast index 1 to Window, so its window goes there.
            object[] pluginArgs = new object[] { "SDS", dialogParentWindow, this };
            plugin.Importer.ShowDialog(model, pluginArgs);
        }

        // This method will be called by the plugin to handle the result
        public string SDSResult(object result, object[] args)
        {
            // Get the objects passed to us
            dialogParentWindow = (Window)args[1];
            // The plugin calls back on a separate exported instance, so args[2] carries the view
            // model that opened the dialog; args[1] is expected to be the parent window and is
            // cast directly.
            mainView = (SDSMainViewModel)args[2];

            // Reenable our parent window
            if (dialogParentWindow != null) 
            {
                dialogParentWindow.IsEnabled = true;
            }

            dialogParentWindow = null;

            // Importer worked, so after the window is closed, mainView will be valid contain a valid scenario
            // This instance was made by MEF and holds no breadcrumbs, so the view model that
            // opened the dialog navigates, with itself as its mainView.
            mainView.mainView = mainView;
            mainView.NavigateToStorageSystem();

            return String.Empty;
        }

        /// <summary>
        ///   Navigate to the main storage system configuration view. This is the entry
        ///   into the heart of the SDS storage configuration domain.
        /// </summary>
        private void NavigateToStorageSystem()
        {
            AddStorageSystemBreadCrumb();
            NavigateToNewPage(new StorageSystemNavigationViewModel(this));
        }

        private void AddStorageSystemBreadCrumb()
        {
            // SingleOrDefault throws if more than one crumb carries the same text, so crumb names
            // must stay unique.
            var home = BreadCrumbs.Where(crumb => crumb.Text.Equals("Home")).SingleOrDefault();
            RemoveElementsMatchingTheParent(home);

            var storageSystemCrumb = BreadCrumbs.Where(crumb => crumb.Text.Equals("Storage System")).SingleOrDefault();
            if (storageSystemCrumb != null)
            {
                // Removal and addition target the collection on mainView while the lookups above
                // search this instance's BreadCrumbs; both are the same collection only when
                // mainView is this instance.
                mainView.BreadCrumbs.Remove(storageSystemCrumb);
            }

            storageSystemCrumb = new BreadCrumb()
            {
                Text = "Storage System",
                NavigateCommand = new ComposableCommand(mainView.NavigateToStorageSystem),
                SubItems = HomeNavigationViewModel.GetStorageSystemMenuItems(
                    new StorageSystemNavigationViewModel(mainView)),
                Parent = home
            };
            mainView.BreadCrumbs.Add(storageSystemCrumb);
        }

        /// <summary>
        ///   Change the top level view to a page that contains a navigation list on teh left
        ///   and a top level view. For example, navigate to the Home > Storage System view.
        /// </summary>
        public void NavigateToNewPage(BaseNavigationViewModel navigationViewModel)
        {
            // Give the ViewModel a chance to stop the navigation action
            if (mainView.SwitchToEditor(null))
            {
                mainView.NavigationViewModel = navigationViewModel;
                // CurrentNavigationView is computed from NavigationViewModel and has no setter, so
                // its change is raised by hand through the PostSharp-introduced method.
                Post.Cast<SDSMainViewModel, IHaveOnPropertyChangedMethod>(mainView).OnPropertyChanged("CurrentNavigationView");

                if (navigationViewModel.MyWelcomeView != null)
                {
                    navigationViewModel.ShowWelcomeView();
                }
            }
        }

        private void CreateFilteredMessageSummary()
        {
            var collection = CollectionViewSource.GetDefaultView(((ScenarioModelValidationEngine)messages.ScenarioValidator).Summary);
            collection.Filter = ShowMessageSummary;
            FilteredMessageSummary = collection;
        }

        private bool ShowMessageSummary(object item)
        {
            // Items are expected to be level/count pairs; a level outside the listed cases throws.
            KeyValuePair<Message.Level, int> summaryItem = (KeyValuePair<Message.Level, int>)item;
            switch (summaryItem.Key)
            {
                case Message.Level.Debug:
                    return false;
                case Message.Level.Success:
                    return true;
                case Message.Level.Warning:
                    // Warnings and errors show only when there is at least one, while Ok always
                    // shows and Debug and Info never do.
                    return summaryItem.Value > 0;
                case Message.Level.Error:
                    return summaryItem.Value > 0;
                default:
                    throw new NotImplementedException();
            }
        }
        #endregion

        private void AddDefaultCronJobs()
        {
            // Remove any sortof "default" CronJobs
            model.OfType<CronJob>().Where(c => c.Cluster == null).DeleteAll();

            // Setting Model attaches the new job to the scenario; without it the object is never
            // added.
            new CronJob { Name = "5min", Minute = "0,5,10,15,20,25,30,35,40,45,50,55" }.Model = model;
            new CronJob { Name = "8hour", Minute = "15", Hour = "2,10,18" }.Model = model;
            new CronJob { Name = "daily", Minute = "10", Hour = "0" }.Model = model;
            new CronJob { Name = "hourly", Minute = "5", Hour = "all" }.Model = model;
            new CronJob { Name = "weekly", Minute = "15", Hour = "0", DayOfWeek = "Sunday" }.Model = model;
        }

        private void AddHomeBreadCrumb()
        {
            BreadCrumbs.Add(Home);
        }

        private BreadCrumb Home
        {
            get 
            { 
                return new BreadCrumb()
                    {
                        Text = "Home",
                        NavigateCommand = new ComposableCommand(NavigateToHomeView),
                        SubItems = HomeMenuItems
                    }; 
            }
        }

        private List<BreadCrumb> HomeMenuItems
        {
            get
            {
                // Valid only while the home navigation model is current; with any other navigation
                // model nav is null and the list cannot be built.
                var nav = this.NavigationViewModel as HomeNavigationViewModel;

                return new List<BreadCrumb>()
                    {
                        nav.StorageSystem,
                        nav.Hosts,
                        nav.Network,
                        nav.Sites
                    };
            }
        }

        /// <summary>
        ///   Navigate to the top level of the SDS editor. This front page
        ///   has a few navigational buttons and a page showing a summary
        ///   of the work done in the session.
        /// </summary>
        private void NavigateToHomeView()
        {
            DisplayViewModel = new SDSDisplayViewModel(ScenarioModel.UndoProvider);
            OnPropertyChanged("DisplayViewModel");
            NavigationViewModel = HomeNavigationViewModel = new HomeNavigationViewModel(this);
            Post.Cast<SDSMainViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("CurrentNavigationView");
            CurrentWelcomeView = new SDSHomeWelcomeView();
            var home = BreadCrumbs.Where(crumb => crumb.Text.Equals("Home")).SingleOrDefault();
            if (home != null)
            {
                RemoveElementsMatchingTheParent(home);
            }
        }

        public UserControl CurrentNavigationView { get { return NavigationViewModel != null ? NavigationViewModel.MyView : null; } }

        public void RemoveElementsMatchingTheParent(BreadCrumb parentBreadCrumb)
        {
            if (parentBreadCrumb != null)
            {
                var parentBreadCrumbName = parentBreadCrumb.Text;
                // SingleOrDefault here assumes at most one child per parent text. The recursion
                // then removes the whole descendant chain, for example Home > Storage System >
                // Hosts loses both later crumbs.
                var crumbToRemove = BreadCrumbs.Where(crumb => crumb.Parent != null && crumb.Parent.Text.Equals(parentBreadCrumbName)).SingleOrDefault();

                if (crumbToRemove != null)
                {
                    BreadCrumbs.Remove(crumbToRemove);
                    RemoveElementsMatchingTheParent(crumbToRemove);
                }
            }
        }

        public bool SwitchToEditor(IEditModelObjects editor, bool editorTargetIsNew = false, Action onFirstEdit = null)
        {
            // Only a successful SetEditor hides the welcome page; a refused switch leaves
            // visibility untouched.
            if (DisplayViewModel.SetEditor(editor, editorTargetIsNew, onFirstEdit))
            {
                WelcomePageVisibility = Visibility.Collapsed;
                return true;
            }

            return false;
        }

        // TPart is the type of object being editted and TEditor the editor for that object
        // makePart makes the new object and may be null if the default constructor is sufficient
        // connectPart connects the new object to the model and may be null if setting Model =
        // ScenarioModel is sufficient
        public bool SwitchToEditorWithNew<TPart, TEditor>(Func<TPart, TEditor> makeEditor,
            Func<TPart> makePart = null, Action<TPart> connectPart = null)
            where TPart : BelongsToScenario, new()
            where TEditor : IEditModelObjects
        {
            // The part is built and given to the editor at once; the display connects it to the
            // model as the editor starts editing (onFirstEdit runs before BeginEdit).
            Func<TPart> initializePart = () => new TPart();
            var part = (makePart ?? initializePart)();
            var editor = makeEditor(part);
            Action<TPart> connector = p => p.Model = ScenarioModel;
            connectPart = (connectPart == null ? connector : connectPart);
            return SwitchToEditor(editor, true, () =>
            {
                // When an outer undo group is already open, connecting inside it keeps one undo
                // step for the whole action; otherwise a group of its own is opened so the
                // creation can be undone on its own.
                if (ScenarioModel.UndoProvider.IsInsideUndoGroup)
                {
                    connectPart(part);
                } 
                else
                {
                    // The group description is built from the type name, for example "create
                    // CronJob (HOTFIXED UNDO SUPPORT)".
                    string undoGroupDescription = string.Format("create {0} (HOTFIXED UNDO SUPPORT)", typeof(TPart).Name);
                    ScenarioModel.UndoProvider.BeginUndoGroup(undoGroupDescription);
                    connectPart(part);
                    ScenarioModel.UndoProvider.EndUndoGroup();
                }
            });
        }

        /// <summary>
        ///   This method will add or change the selected object in the dictionary.
        /// </summary>
        public void RegisterTreeViewState(string name, object selectedItem)
        {
            // Adds or overwrites, so a null selection is stored as well and a repeated name never
            // throws.
            if (!PreservedTreeViewState.ContainsKey(name))
            {
                PreservedTreeViewState.Add(name, selectedItem);
            }
            else
            {
                PreservedTreeViewState[name] = selectedItem;
            }
        }

        private void HookUpUndoBindingsAndStartUndoFramework()
        {
            CommandBinding undoBinding = new CommandBinding(ApplicationCommands.Undo, ExecuteUndo, CanExecuteUndo);
            // A class-level binding applies to every instance of this type, and each construction
            // registers it again.
            CommandManager.RegisterClassCommandBinding(GetType(), undoBinding);
            commandBindings.Add(undoBinding);

            // The weak listener keeps the undo provider from holding this view model alive; each
            // HasChangesToUndo change makes WPF requery CanExecuteUndo.
            PropertyChangedEventManager.AddListener(ScenarioModel.UndoProvider, this, "HasChangesToUndo");

            // Tracking is stopped and restarted so that it always begins fresh from the scenario
            // as it stands now.
            if (ScenarioModel.UndoProvider.IsTracking)
            {
                ScenarioModel.UndoProvider.StopTracking();
            }

            ScenarioModel.UndoProvider.StartTracking();
        }

        private void ExecuteUndo(object sender, ExecutedRoutedEventArgs e)
        {
            if (ScenarioModel.UndoProvider.HasChangesToUndo)
            {
                ScenarioModel.UndoProvider.UndoOnce();
                e.Handled = true;
            }
        }
    
        private void CanExecuteUndo(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ScenarioModel.UndoProvider.HasChangesToUndo;
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
            return true;
        }

        private void ToggleMessagesListVisibility()
        {
            MessagesListVisibility = MessagesListVisibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ModelCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CheckDeleted();
        }

        private void CheckDeleted()
        {
            if (DisplayViewModel.EditorControl != null)
            {
                IEditModelObjects editor = DisplayViewModel.EditorControl.DataContext as IEditModelObjects;
                // An editor whose object no longer has a model was deleted from the scenario, so
                // the editor is closed.
                if (editor != null && editor.EditingObject != null && editor.EditingObject.Model == null)
                {
                    SwitchToEditor(null);
                }
            }
        }
    }
}
