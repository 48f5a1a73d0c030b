/*
 * Drives navigation from the data protection area to the SnapMirror and SnapVault pages and keeps
 * the main view model's breadcrumb trail in step. Both commands build a
 * SnapMirrorSnapVaultNavigationViewModel, passing true for SnapMirror or false for SnapVault,
 * navigate to it, and then append a crumb for the chosen page. Before appending, the Home, Storage
 * System and Data Protection crumbs are made present on the trail, taking Storage System from
 * Home's sub-items and Data Protection from Storage System's sub-items when they are missing. The
 * Data Protection crumb is always found by its text, never held as the source of truth.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using System.Windows.Controls;
using System;
using System.Linq;
using PostSharp.Extensibility;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
    /// <summary>
    /// View Model for the DataProtectionNavigationView
    /// </summary>
    [AutoNotifyPropertyChangedInherited]
    public class DataProtectionNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Last Data Protection crumb found; overwritten on every read of DataProtection and when
        /// the parent crumb is rebuilt.
        /// </summary>
        private BreadCrumb dataProtection;

        #endregion Private Variables

        #region Navigation Commands

        /// <value>
        /// Navigate to SnapMirror 
        /// </value>
        public ComposableCommand NavigateToSnapMirrorCmd { get; private set; }

        /// <value>
        /// Navigate to SnapVault 
        /// </value>
         public ComposableCommand NavigateToSnapVaultCmd { get; private set; }

        #endregion Navigation Commands

        /// <summary>
        /// Constructor of DataProtectionNavigationViewModel
        /// </summary>
        /// <remarks>
        /// Creates an instance of all the command objects.
        /// </remarks>
        /// <param name="parentViewModel">MainViewModel.</param>
        public DataProtectionNavigationViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel)
        {
            // Creating the commands here means both command properties are set from construction
            // onward.
            AttachCommand();
        }

        /// <summary>
        /// Creates the View
        /// </summary>
        /// <remarks>
        /// Instantiates DataProtectionNavigationView.
        /// </remarks>
        /// <returns>UserControl.</returns>
        public override UserControl CreateView()
        {
            return new DataProtectionNavigationView();
        }

        /// <summary>
        /// Creates the DataProtection Welcome View
        /// </summary>
        /// <remarks>
        /// Instantiates DataProtectionWelcomeView.
        /// </remarks>
        /// <returns>UserControl.</returns>
        protected override UserControl CreateWelcomeView()
        {
            return new DataProtectionWelcomeView();
        }

        #region Command Methods
        /// <summary>
        /// Attach all the commands and its handler
        /// </summary>
        private void AttachCommand()
        {
            NavigateToSnapMirrorCmd = new ComposableCommand(NavigateToSnapMirror);
            NavigateToSnapVaultCmd = new ComposableCommand(NavigateToSnapVault);
        }

        private BreadCrumb DataProtection
        {
            get
            {
                // SingleOrDefault gives null when no crumb has this text and throws if more than
                // one does; null is how callers tell that the trail lacks this crumb.
                dataProtection = MainViewModel.
                    BreadCrumbs.Where(crumb => crumb.Text.Equals("Data Protection")).SingleOrDefault();
                return dataProtection;
            }
        }

        /// <summary>
        /// Navigate to SnapMirror
        /// </summary>
        public void NavigateToSnapMirror()
        {
            // The view model is navigated to before the crumb is added, and its display view is
            // shown only after both steps.
            SnapMirrorSnapVaultNavigationViewModel snapMirrorSnapVaultVM = new SnapMirrorSnapVaultNavigationViewModel(MainViewModel,true);
            NavigateToNewPage(snapMirrorSnapVaultVM);
            AddSnapMirrorBreadCrumb();
            snapMirrorSnapVaultVM.ShowSnapMirrorSnapVaultDisplayView();
        }

        /// <summary>
        /// Navigate to SnapVault
        /// </summary>
        public void NavigateToSnapVault()
        {
            SnapMirrorSnapVaultNavigationViewModel snapMirrorSnapVaultVM = new SnapMirrorSnapVaultNavigationViewModel(MainViewModel, false);
            NavigateToNewPage(snapMirrorSnapVaultVM);
            AddSnapVaultBreadCrumb();
            snapMirrorSnapVaultVM.ShowSnapMirrorSnapVaultDisplayView();
        }
        #endregion Command Methods

        #region Breadcrumb

        private void AddSnapMirrorBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            // The DataProtection getter runs again here, after the parent crumb may have just been
            // added, so it finds that new crumb.
            MainViewModel.RemoveElementsMatchingTheParent(DataProtection);
            MainViewModel.BreadCrumbs.Add(SnapMirror);
        }

        public BreadCrumb SnapMirror
        {
            get 
            {
                // A new crumb is built on every read, and its Parent comes from the DataProtection
                // lookup at that moment, so reading this before the parent crumb exists gives a
                // null Parent.
                return new BreadCrumb()
                {
                    Text = "SnapMirror",
                    NavigateCommand = new ComposableCommand(NavigateToSnapMirror),
                    Parent = DataProtection
                };
            }
        }

        private void AddSnapVaultBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(DataProtection);          
            MainViewModel.BreadCrumbs.Add(SnapVault);
        }

        public BreadCrumb SnapVault
        {
            get 
            {
                return new BreadCrumb()
                {
                    Text = "SnapVault",
                    NavigateCommand = new ComposableCommand(NavigateToSnapVault),
                    Parent = DataProtection
                };
            }
        }

        public override void AddParentBreadCrumbIfDoesNotExists()
        {
            // The trail is rebuilt only when no Data Protection crumb is on it; otherwise nothing
            // changes.
            if (DataProtection == null)
            {
                BreadCrumb home = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Home")).SingleOrDefault();
                BreadCrumb storageSystem = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Storage System")).SingleOrDefault();
                if (storageSystem == null)
                {
                    // Relies on Home being on the trail and listing Storage System among its
                    // sub-items; if either lookup gives null, the next statement throws
                    // NullReferenceException.
                    storageSystem = home.SubItems.Where(crumb => crumb.Text.Equals("Storage System")).SingleOrDefault();
                    storageSystem.Parent = home;
                    MainViewModel.BreadCrumbs.Add(storageSystem);
                }
                // ToList takes a snapshot so crumbs can be removed without changing the collection
                // mid-enumeration; for example a trail of Home, Storage System, X, Y is cut to
                // Home, Storage System.
                MainViewModel.BreadCrumbs.Where(crumb => crumb.Equals(home) == false && crumb.Equals(storageSystem) == false).ToList().ForEach(crumb => MainViewModel.BreadCrumbs.Remove(crumb));
                // The field is assigned directly because this crumb is not yet on the trail, where
                // the property's lookup would find it.
                dataProtection = storageSystem.SubItems.Where(crumb => crumb.Text.Equals("Data Protection")).SingleOrDefault();
                dataProtection.Parent = storageSystem;
                MainViewModel.BreadCrumbs.Add(this.dataProtection);
            }
        }

        #endregion Breadcrumb
    }
}
