using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    /// <summary>
    /// Base class for representing the root of a tree of navigation panels.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public abstract partial class BaseNavigationViewModel : ICreateView, IDisposable, INavigateToEditor
    {
        private readonly IControlOverallNavigation mainViewModel;
        private readonly Lazy<UserControl> myView;
        private readonly Lazy<UserControl> myWelcomeView;

        /// <summary>
        /// Return the proper view model.
        /// </summary>
        /// <returns>The view model for the proper control.</returns>
        public abstract UserControl CreateView();

        /// <summary>
        /// Like our parent, the global main model.
        /// </summary>
        public IControlOverallNavigation MainViewModel
        {
            get { return mainViewModel; }
        }

        /// <summary>
        /// A navigation page corresponding to one of the concrete possibilities.
        /// </summary>
        public UserControl MyView
        {
            get { return myView.Value; }
        }

        /// <summary>
        /// A view to use when first showing the Welcome View panel; should be replaced when there is an item to put here (e.g., the name of the current scenario in Scenario Navigation panel).
        /// </summary>
        public UserControl MyWelcomeView
        {
            get { return myWelcomeView.Value; }
        }

        /// <summary>
        /// Pass through to scenario model.
        /// </summary>
        /// <see cref="MainViewModel"/>
        public GaldaLor.Synergy.Core.ModelSupport.IProvideUndo UndoProvider
        {
            // This reads through the scenario model on every call, so it follows the main window's
            // current scenario and fails when that scenario model is null.
            get { return mainViewModel.ScenarioModel.UndoProvider; }
        }

        /// <summary>
        /// User selections which might need to be preserved when the user is not in the context of the object to which the selection applies.
        /// </summary>
        public object PreservedState { set; get; }

        /// <summary>
        /// Construct and initialize with the proper view model. Connect data contexts to the objects that will respond to INotifyPropertyChanged.
        /// </summary>
        /// <param name="parentViewModel">The main view model.</param>
        public BaseNavigationViewModel(IControlOverallNavigation parentViewModel)
        {
            mainViewModel = parentViewModel;
            // Both views are built lazily, on their first read, because CreateView is abstract and
            // must not run inside this constructor before the derived class has finished
            // constructing.
            myView = new Lazy<UserControl>(CreateAndConnectView);
            myWelcomeView = new Lazy<UserControl>(CreateWelcomeView);
            // The constructor reads MainViewModel at this point and in ClearShortcuts, so a null
            // parentViewModel fails here.
            ShowHideNavigationView();

            PreservedState = null;

            // Each new panel begins with no shortcuts in the main window, so shortcuts left by the
            // previous panel are gone.
            ClearShortcuts();
        }

        /// <summary>
        /// Navigate to a new path by watching the conclusion of Commit Changes or Abort Changes. The method does not take the navigation tree view model as a parameter because it changes modes during execution.
        /// </summary>
        /// <param name="navigationViewModel">The new navigation view model to use as the target of the navigation.</param>
        public void NavigateToNewPage(BaseNavigationViewModel navigationViewModel)
        {
            // Grab the selected part, then try to navigate in case commit or abort is not selected. 
            var alternativeNavigationObject = MainViewModel != null && MainViewModel.NavigationViewModel != null ? MainViewModel.NavigationViewModel.PreservedState : null;
            // Passing a null editor asks the main window to leave the current editor, which is
            // where a pending commit or abort is resolved; a false result means the user stayed,
            // so the page change is abandoned.
            if (SwitchToEditor(null))
            {
                // The property change is raised by name here because the panel is assigned through
                // the interface, so nothing else announces the new panel to the bound views.
                MainViewModel.NavigationViewModel = navigationViewModel;
                ((IHaveOnPropertyChangedMethod)MainViewModel).OnPropertyChanged("CurrentNavigationView");
                // Reading MyWelcomeView builds the welcome view on first use, so this check also
                // creates it.
                if (navigationViewModel.MyWelcomeView != null)
                    navigationViewModel.ShowWelcomeView();
                // This runs after the welcome page is shown, so a restored selection can open an
                // editor over it.
                RestoreSelectionOrPreservedStateIfFound(navigationViewModel, alternativeNavigationObject);
            }
        }

        private void RestoreSelectionOrPreservedStateIfFound(BaseNavigationViewModel navigationViewModel, object departedViewModelSelection)
        {
            object stateToRestore;
            // The preceding panel's selection takes priority over this panel's own saved state,
            // which is only used when no conversion applies. A derived conversion that walks a
            // null parent counts the same as no conversion.
            try { stateToRestore = navigationViewModel.ConvertToApplicableSelection(departedViewModelSelection) ?? navigationViewModel.PreservedState; }
            catch (NullReferenceException) { stateToRestore = navigationViewModel.PreservedState; }
            // With nothing to restore, the new panel is left on its welcome page and no editor is
            // opened.
            if (stateToRestore != null)
                navigationViewModel.SwitchToEditorWindow(stateToRestore);
        }

        /// <summary>
        /// Convert the departed object (normally a child of the new selection) into an item that could be selected in the tree. Should be over-ridden for each specific view. (This depends upon knowledge of the child-parent relationships of all the objects under the view model in question.)
        /// </summary>
        /// <param name="foreign">An item found in another navigation view model, normally a child of the new view model's selection that we were on before.</param>
        /// <returns>An object that could be selected in this tree; null if there is no reasonable conversion.</returns>
        public virtual Object ConvertToApplicableSelection(Object foreign) { return null; }

        private void RestoreTreeViewPreservedStateIfFound(BaseNavigationViewModel navigationViewModel) { }

        /// <summary>
        /// Displays the Welcome View screen using MyNavigationView, handling as needed if there is no view for this model.
        /// </summary>
        public void ShowWelcomeView()
        {
            // Stops here when a derived CreateWelcomeView returns null, and the welcome page
            // visibility is left as it is.
            if (MyWelcomeView == null)
                return;
            // The view is set before visibility, so the page is never shown with the earlier
            // panel's content.
            MainViewModel.CurrentWelcomeView = MyWelcomeView;
            MainViewModel.WelcomePageVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Dispose of the content.
        /// </summary>
        public void Dispose()
        {
            OnDispose();
        }


        /// <summary>
        /// Clear all navigation shortcuts.
        /// </summary>
        public void ClearShortcuts()
        {
            if (MainViewModel.Shortcuts != null)
            {
                this.MainViewModel.Shortcuts.Clear();
            }
        }

        /// <summary>
        /// Virtual method for things to do before disposal.
        /// </summary>
        protected virtual void OnDispose() { }

        /// <summary>
        /// Return a welcome view model for the concrete type.
        /// </summary>
        /// <returns>The view model for the proper control.</returns>
        protected virtual UserControl CreateWelcomeView() { return new BlankWelcomeView(); }

        /// <summary>
        /// Show or hide the navigation view model per the usual.
        /// </summary>
        public virtual void ShowHideNavigationView()
        {
            // Override this for a panel that should stay hidden; the constructor calls it before
            // PreservedState is set.
            MainViewModel.NavigationPageVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Most view models may never be able to be in editor mode, so they can't switch to the window. Derived classes which can perform this action should override this method.
        /// </summary>
        /// <param name="selectedObject"></param>
        public virtual void SwitchToEditorWindow(Object selectedObject) { }

        /// <summary>
        /// For model contexts whose breadcrumb(s) might be determined dynamically, but can't be added until the list of views is available, so this method is called later. It's virtual so that the concrete view models which need it can run it, but it won't normally be needed.
        /// </summary>
        public virtual void AddParentBreadCrumbIfDoesNotExists() { }

        /// <summary>
        /// The Lazy field runs this at most once for each instance, so the view is created and
        /// given its data context only once.
        /// </summary>
        private UserControl CreateAndConnectView()
        {
            UserControl theView = CreateView();
            // Connect to the concrete type just once in the whole system:-
            theView.DataContext = this;
            return theView;
        }

        /// <summary>
        /// Pass through for MainViewModel.SwitchToEditor.
        /// </summary>
        /// <param name="editor">See MainViewModel.SwitchToEditor</param>
        /// <param name="editorTargetIsNew">See MainViewModel.SwitchToEditor</param>
        /// <param name="onFirstEdit">See MainViewModel.SwitchToEditor</param>
        /// <returns>See MainViewModel.SwitchToEditor</returns>
        public bool SwitchToEditor(IEditModelObjects editor, bool editorTargetIsNew = false, System.Action onFirstEdit = null)
        {
            // The optional arguments are passed on unchanged, which keeps this pass-through
            // matching MainViewModel.SwitchToEditor.
            return MainViewModel.SwitchToEditor(editor, editorTargetIsNew, onFirstEdit: onFirstEdit);
        }

        /// <summary>
        /// Like SwitchToEditor, except we wait to create a new part and connect it to the rest of the model until the first edit to the editor (or earlier if we are leaving without editing).
        /// </summary>
        /// <typeparam name="TPart">The new part widget to be created and connected to the rest of the scenario.</typeparam>
        /// <typeparam name="TEditor">The new editor to be created for the new part.</typeparam>
        /// <param name="makeEditor">Method creating the editor. It needs the TPart because every editor is associated with a specific widget.</param>
        /// <param name="makePart">Method to create a new part.</param>
        /// <param name="connectPart">Method to connect a part in an appropriate part of a model.</param>
        /// <returns>If true, then we successfully switched to the editor with the new part; otherwise, does not switch to the editor.</returns>
        public bool SwitchToEditorWithNew<TPart, TEditor>(Func<TPart, TEditor> makeEditor, Func<TPart> makePart = null, Action<TPart> connectPart = null) where TPart : BelongsToScenario, new() where TEditor : IEditModelObjects
        {
            // Creating and connecting the part is left to the main view model, which holds the
            // timing of the first edit.
            return MainViewModel.SwitchToEditorWithNew<TPart, TEditor>(makeEditor, makePart: makePart, connectPart: connectPart);
        }
    }
}
