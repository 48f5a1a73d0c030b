/*
 * Drives the Access Controls navigation page, offering commands that open NFS exports, CIFS
 * shares, iGroups and portsets. Each command first rebuilds the breadcrumb trail as Home, Storage
 * System, Access Controls, then appends its own crumb, then navigates to that section's view
 * model. The Access Controls crumb is looked up by its text on every read, so the trail held by
 * the main view model is the state all these methods share.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    [AutoNotifyPropertyChanged]
    public class AccessControlNavigationViewModel : BaseNavigationViewModel
    {
        public AccessControlNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            // Commands are created once here, while the breadcrumbs build their own command
            // instances on each read.
            AttachCommand();
        }
        public override UserControl CreateView()
        {
            return new AccessControlNavigationView();
        }
        private void AttachCommand()
        {
            NavigateToNFSExportsCmd = new ComposableCommand(NavigateToNFSExports);
            NavigateToCIFSShareCmd = new ComposableCommand(NavigateToCIFSShare);
            NavigateToIGroupsCmd = new ComposableCommand(NavigateToIGroups);
            NavigateToPortsetsCmd = new ComposableCommand(NavigateToPortsets);
        }
        #region BreadCrumb
        private BreadCrumb accessControl;
        private BreadCrumb AccessControl
        {
            get
            {
                // Found by exact text, so renaming the crumb breaks every lookup. SingleOrDefault
                // yields null when no crumb matches and throws if two crumbs carry that text. The
                // result is also stored in the field, which AddParentBreadCrumbIfDoesNotExists
                // overwrites.
                accessControl = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Access Controls")).SingleOrDefault();
                return accessControl;
            }
        }
        #region NFS Exports

        [AutoNotifyProperty]
        public ComposableCommand NavigateToNFSExportsCmd { get; private set; }
        private void NavigateToNFSExports()
        {
            // The crumb is added before navigating, so the trail is already updated when the new
            // page is set.
            AddNFSExportsBreadCrumb();
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<NFSExportsListViewModel>());
        }
        private void AddNFSExportsBreadCrumb()
        {
            // This must run first: AccessControl is null until the parent crumb exists, and both
            // the removal below and the new crumb's Parent depend on it.
            AddParentBreadCrumbIfDoesNotExists();

            // Clears the crumbs that match the Access Controls parent before the section crumb is
            // appended.
            MainViewModel.RemoveElementsMatchingTheParent(AccessControl);
            MainViewModel.BreadCrumbs.Add(NFSExports);
        }
        public BreadCrumb NFSExports
        {
            get
            {
                // Each read builds a fresh crumb whose Parent is the Access Controls crumb found
                // at that moment. Clicking it reruns the full navigation, including the breadcrumb
                // rebuild.
                return new BreadCrumb()
                {
                    Text = "NFS Exports",
                    NavigateCommand = new ComposableCommand(NavigateToNFSExports),
                    Parent = AccessControl
                };
            }
        }
        #endregion NFS Exports

        #region CIFS Shares
        [AutoNotifyProperty]
        public ComposableCommand NavigateToCIFSShareCmd { get; private set; }
        private void NavigateToCIFSShare()
        {
            AddCIFSShareBreadCrumb();
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<CIFSSharesNavigationViewModel>());
        }
        private void AddCIFSShareBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();

            MainViewModel.RemoveElementsMatchingTheParent(AccessControl);
            MainViewModel.BreadCrumbs.Add(CIFSShares);
        }
        public BreadCrumb CIFSShares
        {
            get
            {
                return new BreadCrumb()
                {
                    Text = "CIFS Shares",
                    NavigateCommand = new ComposableCommand(NavigateToCIFSShare),
                    Parent = AccessControl
                };
            }
        }
        #endregion CIFS Shares
        #region iGroups
        [AutoNotifyProperty]
        public ComposableCommand NavigateToIGroupsCmd { get; private set; }
        private void NavigateToIGroups()
        {
            AddIGroupsBreadCrumb();
            // Unlike the other sections, iGroups gets a newly constructed view model each time
            // rather than one from the factory, and its mapping view is shown only after the page
            // switch.
            var navVM = new IGroupsNavigationViewModel(MainViewModel);
            NavigateToNewPage(navVM);
            navVM.ShowIGroupMappingAndDisplayView();
        }
        private void AddIGroupsBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();

            MainViewModel.RemoveElementsMatchingTheParent(AccessControl);
            MainViewModel.BreadCrumbs.Add(IGroups);
        }
        public BreadCrumb IGroups
        {
            get
            {
                return new BreadCrumb()
                {
                    Text = "iGroups",
                    NavigateCommand = new ComposableCommand(NavigateToIGroups),
                    Parent = AccessControl
                };
            }
        }
        #endregion iGroups

        #region Portsets
        [AutoNotifyProperty]
        public ComposableCommand NavigateToPortsetsCmd { get; private set; }
        private void NavigateToPortsets()
        {
            AddPortsetsBreadCrumb();
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<PortsetListViewModel>());
        }
        private void AddPortsetsBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();

            MainViewModel.RemoveElementsMatchingTheParent(AccessControl);
            MainViewModel.BreadCrumbs.Add(Portsets);
        }
        public BreadCrumb Portsets
        {
            get
            {
                return new BreadCrumb()
                {
                    Text = "Portsets",
                    NavigateCommand = new ComposableCommand(NavigateToPortsets),
                    Parent = AccessControl
                };
            }
        }
        #endregion Portsets
        /// <summary>
        /// This function adds parent breadcrumb for access control if it does not exists.
        /// The order of the breadcrumb is :
        /// Home > Storage System > Access Control
        /// If the storage system breadcrumb is missing from the main viewmodel's breadcrumb list,
        /// it is taken from the sub items of the home breadcrumb. All breadcrumbs other than
        /// home and storage system are removed before the access control breadcrumb is added.
        /// </summary>
        public override void AddParentBreadCrumbIfDoesNotExists()
        {
            // Skipped entirely when an Access Controls crumb is already in the trail, which leaves
            // the trail as it is.
            if (AccessControl == null)
            {
                var home = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Home")).SingleOrDefault();
                var storageSystem = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Storage System")).SingleOrDefault();
                if (storageSystem == null)
                {
                    // Requires a Home crumb whose sub items contain Storage System. If either one
                    // is missing, this line throws.
                    storageSystem = home.SubItems.Where(crumb => crumb.Text.Equals("Storage System")).SingleOrDefault();
                    storageSystem.Parent = home;
                    MainViewModel.BreadCrumbs.Add(storageSystem);
                }

                // ToList takes a snapshot, so the trail can be modified inside ForEach without
                // disturbing the enumeration.
                List<BreadCrumb> listToRemove = MainViewModel.BreadCrumbs.Where(crumb => !crumb.Equals(home) && !crumb.Equals(storageSystem)).ToList();
                listToRemove.ForEach((crumb) => { MainViewModel.BreadCrumbs.Remove(crumb); });
                // The Access Controls crumb comes from Storage System's sub items, which must
                // contain it or the next line throws.
                accessControl = storageSystem.SubItems.Where(crumb => crumb.Text.Equals("Access Controls")).SingleOrDefault();
                accessControl.Parent = storageSystem;
                MainViewModel.BreadCrumbs.Add(accessControl);
            }
        }
        #endregion BreadCrumb
    }
}
