/*
 * Handles navigation from the Storage System section to its sub-pages and keeps the main view
 * model's breadcrumb trail in step with it. Each command is built once in the constructor and runs
 * a private handler. The handler gives a page view model to NavigateToNewPage and updates the
 * trail through an Add...BreadCrumb helper. Those helpers follow one order: make sure a "Storage
 * System" crumb sits under Home, remove the crumbs hanging under it, then append a freshly built
 * crumb for the target page, sometimes adding a sibling to Shortcuts. The Storage System crumb is
 * found by its text in MainViewModel.BreadCrumbs on every read. The Data Protection,
 * Virtualization and Access Controls crumbs also carry drop-down sub-items taken from the matching
 * navigation view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class StorageSystemNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Scratch slot: each read of StorageSystem overwrites it, and
        /// AddParentBreadCrumbIfDoesNotExists uses it to hold the crumb it is inserting.
        /// </summary>
        BreadCrumb storageSystem = null;
        private BreadCrumb StorageSystem
        {
            get
            {
                // SingleOrDefault yields null when no crumb has this exact text, which is how a
                // missing parent is detected, and throws InvalidOperationException if two crumbs
                // share it. Because the lookup runs on every get, each new child crumb's Parent is
                // whichever instance is in the trail at that moment.
                storageSystem = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Storage System")).SingleOrDefault();
                return storageSystem;
            }
        }
        /// <summary>
        /// The private setters are only used by AttachCommand, so these command instances stay
        /// fixed for the life of the view model.
        /// </summary>
        public ComposableCommand NavigateToClusterControllerCmd { get; private set; }
        public ComposableCommand NavigateToDiskShelvesCmd { get; private set; }
        public ComposableCommand NavigateToStorageContainersCmd { get; private set; }
        public ComposableCommand NavigateToNetworkCmd { get; private set; }
        public ComposableCommand NavigateToDataProtectionsCmd { get; private set; }
        public ComposableCommand NavigateToVirtualizationCmd { get; private set; }
        public ComposableCommand NavigateToAccessControlCmd { get; private set; }
        public ComposableCommand NavigateToLUNStorageCmd { get; private set; }
        public ComposableCommand NavigateToApplicationsCmd { get; private set; }
        public ComposableCommand NavigateToGlobalNamespaceCmd { get; private set; }

        public StorageSystemNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            // Running AttachCommand here means every command property is non-null once
            // construction finishes.
            AttachCommand();
        }

        public override UserControl CreateView()
        {
            return new StorageSystemNavigationView();
        }

        protected override UserControl CreateWelcomeView()
        {
            // A new summary view model bound to MainViewModel is built on each call, so no summary
            // state carries over between calls.
            return new StorageSystemSummaryView
                       {
                           DataContext =
                               new StorageSystemSummaryViewModel(MainViewModel)
                       };
        }

        /// <summary>
        /// NavigateToNetworkCmd and NavigateToApplicationsCmd open pages outside this section (the
        /// Storage System menu lists eight): Home's network page and the hosts' applications page.
        /// </summary>
        private void AttachCommand()
        {
            this.NavigateToClusterControllerCmd = new ComposableCommand(NavigateToClusterController);
            this.NavigateToDiskShelvesCmd = new ComposableCommand(NavigateToDiskShelves);
            this.NavigateToStorageContainersCmd = new ComposableCommand(NavigateToStorageContainer);
            this.NavigateToNetworkCmd = new ComposableCommand(NavigateToNetwork);
            this.NavigateToDataProtectionsCmd = new ComposableCommand(NavigateToDataProtection);
            this.NavigateToVirtualizationCmd = new ComposableCommand(NavigateToVirtualization);
            this.NavigateToAccessControlCmd = new ComposableCommand(NavigateToAccessControls);
            this.NavigateToLUNStorageCmd = new ComposableCommand(NavigateToLUNStorage);
            this.NavigateToApplicationsCmd = new ComposableCommand(NavigateToApplications);
            this.NavigateToGlobalNamespaceCmd = new ComposableCommand(NavigateToGlobalNamespace);
        }

        private void NavigateToClusterController()
        {
            // Unlike the other handlers, this one updates the breadcrumb before the page change.
            // The trail therefore already shows Cluster/Controller while the factory supplies the
            // list view model.
            AddClusterBreadCrumb();
            this.NavigateToNewPage(
                MainViewModel.ViewModelFactory.GetViewModel<ClusterControllerListViewModel>());
        }

        private void NavigateToDiskShelves()
        {
            this.NavigateToNewPage(new DiskShelvesNavigator(MainViewModel));
            AddDiskShelvesBreadCrumb();
        }

        private void NavigateToStorageContainer()
        {
             this.NavigateToNewPage(
                 MainViewModel.ViewModelFactory.GetViewModel<StorageContainersViewModel>());
             AddStorageContainersBreadCrumb();   
        }

        private void NavigateToNetwork()
        {
            this.NavigateToNewPage(new NetworkNavigationViewModel(MainViewModel));
            // Network belongs to Home's section, so its crumb comes from HomeNavigationViewModel
            // and is not placed under Storage System.
            MainViewModel.HomeNavigationViewModel.AddNetworkBreadCrumb();
        }

        private void NavigateToApplications()
        {
            // Builds a temporary hosts navigation view model and executes its application command
            // with a null parameter. That command then handles the page change and any breadcrumb
            // work; this class adds nothing.
            new HostsNavigationViewModel(MainViewModel).NavigateToApplicationCmd.Execute(null);
        }

        private void NavigateToDataProtection()
        {
            this.NavigateToNewPage(new DataProtectionNavigationViewModel(MainViewModel));
            AddDataProtectionBreadCrumb();
        }

        private void NavigateToVirtualization()
        {
            this.NavigateToNewPage(new VirtualizationNavigationViewModel(MainViewModel));
            AddVirtualizationBreadCrumb();
        }

        private void NavigateToAccessControls()
        {
            this.NavigateToNewPage(new AccessControlNavigationViewModel(MainViewModel));
            AddAccessControlsBreadCrumb();
        }

        private void NavigateToLUNStorage()
        {
            this.NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<ThirdPartyStorageNavigationViewModel>());
            AddLUNStorageBreadCrumb();
        }

        private void NavigateToGlobalNamespace()
        {
            this.NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<GlobalNamespaceNavigatorViewModel>());
            AddGlobalNamespaceBreadCrumb();
        }

        private void AddClusterBreadCrumb()
        {
            // Ensures the Storage System crumb exists before anything reads it. The StorageSystem
            // lookup below and the new crumb's Parent therefore resolve to that crumb rather than
            // null.
            AddParentBreadCrumbIfDoesNotExists();
            //We want to remove breadcrumbs matching the last parent:
            this.MainViewModel.RemoveElementsMatchingTheParent(StorageSystem);
            // Each read of ClusterController builds a new crumb whose command re-enters
            // NavigateToClusterController, so clicking it repeats the whole navigation, trail
            // rebuild included.
            this.MainViewModel.BreadCrumbs.Add(ClusterController);
        }

        public BreadCrumb ClusterController
        {
            get
            {
                return new BreadCrumb
                           {
                               Text = "Cluster/Controller",
                               NavigateCommand = new ComposableCommand(NavigateToClusterController),
                               Parent = this.StorageSystem
                           };
            }
        }

        private void AddDiskShelvesBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            //We want to remove breadcrumbs matching the last parent:
            this.MainViewModel.RemoveElementsMatchingTheParent(StorageSystem);
            this.MainViewModel.BreadCrumbs.Add(this.DiskShelves);
            // Offers Storage Containers as a quick jump. AddStorageContainersBreadCrumb does the
            // reverse, so each of the two pages links to the other.
            this.MainViewModel.Shortcuts.Add(this.StorageContainers);
        }
        
        /// <summary>
        /// Every read returns a new BreadCrumb object, so two reads give distinct instances.
        /// </summary>
        public BreadCrumb DiskShelves
        {
            get
            {
                return new BreadCrumb
                           {
                               Text = "Disk Shelves",
                               NavigateCommand = new ComposableCommand(NavigateToDiskShelves),
                               Parent = this.StorageSystem
                           };
            }
        }

        /// <summary>
        /// This is the only public Add helper, so callers outside the class can rebuild this trail
        /// without going through the command.
        /// </summary>
        public void AddStorageContainersBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            //We want to remove breadcrumbs matching the last parent:
            this.MainViewModel.RemoveElementsMatchingTheParent(StorageSystem);
            this.MainViewModel.BreadCrumbs.Add(this.StorageContainers);
            this.MainViewModel.Shortcuts.Add(this.DiskShelves);
        }
        
        public BreadCrumb StorageContainers
        {
            get
            {
                return new BreadCrumb
                           {
                               Text = "Storage Containers",
                               NavigateCommand = new ComposableCommand(NavigateToStorageContainer),
                               Parent = this.StorageSystem
                           };
            }
        }

        private void AddDataProtectionBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            //We want to remove breadcrumbs matching the last parent:
            this.MainViewModel.RemoveElementsMatchingTheParent(StorageSystem);
            // Separately from the parent-based removal, this drops any remaining crumb titled
            // "Data Protection", so after the Add exactly one exists. SingleOrDefault throws
            // InvalidOperationException if two are already present.
            if (this.MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Data Protection")).SingleOrDefault() !=
                null)
                this.MainViewModel.BreadCrumbs.Remove(
                    this.MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Data Protection")).SingleOrDefault());
            this.MainViewModel.BreadCrumbs.Add(this.DataProtection);
        }

        public BreadCrumb DataProtection
        {
            get
            {
                // SubItems is computed when the crumb is built, so the drop-down reflects whatever
                // navigation view model is active at that moment.
                return new BreadCrumb
                           {
                               Text = "Data Protection",
                               NavigateCommand = new ComposableCommand(NavigateToDataProtection),
                               SubItems = DataProtectionMenuItems,
                               Parent = this.StorageSystem
                           };
            }
        }

        /// <summary>
        /// Static and driven only by the nav parameter, so it needs no instance of this class.
        /// </summary>
        public static IEnumerable<BreadCrumb> GetDataProtectionMenuItems(IControlOverallNavigation nav)
        {
            // Reuses the active navigation view model when it is already the Data Protection one;
            // otherwise it builds a new one only to read its crumbs. The list holds SnapMirror,
            // then SnapVault.
            var dataProtectionViewModel = nav.NavigationViewModel as DataProtectionNavigationViewModel ??
                                          new DataProtectionNavigationViewModel(nav);
            var subItems = new List<BreadCrumb>();

            if (dataProtectionViewModel != null)
            {
                subItems.Add(dataProtectionViewModel.SnapMirror);
                subItems.Add(dataProtectionViewModel.SnapVault);
            }

            return subItems;
        }

        private IEnumerable<BreadCrumb> DataProtectionMenuItems
        {
            get
            {
                // MainViewModel is passed as the IControlOverallNavigation host whose
                // NavigationViewModel is inspected.
                return GetDataProtectionMenuItems(MainViewModel);
            }
        }

        private void AddVirtualizationBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            //We want to remove breadcrumbs matching the last parent:
            this.MainViewModel.RemoveElementsMatchingTheParent(StorageSystem);
            // Same text-based cleanup as for Data Protection: at most one "Virtualization" crumb
            // survives, and two existing ones make SingleOrDefault throw.
            if (this.MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Virtualization")).SingleOrDefault() !=
                null)
                this.MainViewModel.BreadCrumbs.Remove(
                    this.MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Virtualization")).SingleOrDefault());
            this.MainViewModel.BreadCrumbs.Add(this.Virtualization);
        }

        public BreadCrumb Virtualization
        {
            get
            {
                // The menu from VirtualizationMenuItems is attached at construction, like the Data
                // Protection crumb.
                return new BreadCrumb
                           {
                               Text = "Virtualization",
                               NavigateCommand = new ComposableCommand(NavigateToVirtualization),
                               SubItems = VirtualizationMenuItems,
                               Parent = this.StorageSystem
                           };
            }
        }

        public static IEnumerable<BreadCrumb> GetVirtualizationMenuItems(IControlOverallNavigation nav)
        {
            // Uses the current navigation view model if it is the Virtualization one, otherwise a
            // new one. The list order is VFilers, MappedStorage, VServers.
            var virtualizationViewModel = nav.NavigationViewModel as VirtualizationNavigationViewModel ??
                                          new VirtualizationNavigationViewModel(nav);
            var subItems = new List<BreadCrumb>();

            if (virtualizationViewModel != null)
            {
                subItems.Add(virtualizationViewModel.VFilers);
                subItems.Add(virtualizationViewModel.MappedStorage);
                subItems.Add(virtualizationViewModel.VServers);
            }

            return subItems;
        }

        private IEnumerable<BreadCrumb> VirtualizationMenuItems
        {
            get
            {
                return GetVirtualizationMenuItems(MainViewModel);
            }
        }

        private void AddAccessControlsBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            //We want to remove breadcrumbs matching the last parent:
            this.MainViewModel.RemoveElementsMatchingTheParent(StorageSystem);
            // Removes any leftover "Access Controls" crumb by its text before the fresh one is
            // appended. Duplicates make SingleOrDefault throw.
            if (this.MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Access Controls")).SingleOrDefault() !=
                null)
                this.MainViewModel.BreadCrumbs.Remove(
                    this.MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Access Controls")).SingleOrDefault());
            this.MainViewModel.BreadCrumbs.Add(this.AccessControls);
        }

        public BreadCrumb AccessControls
        {
            get
            {
                return new BreadCrumb
                           {
                               Text = "Access Controls",
                               NavigateCommand = new ComposableCommand(NavigateToAccessControls),
                               SubItems = AccessControlsMenuItems,
                               Parent = this.StorageSystem
                           };
            }
        }

        public static IEnumerable<BreadCrumb> GetAccessControlsMenuItems(IControlOverallNavigation nav)
        {
            // Reuses the active Access Control view model or builds a new one. The list order is
            // NFSExports, CIFSShares, IGroups, Portsets.
            var viewModel = nav.NavigationViewModel as AccessControlNavigationViewModel ?? new AccessControlNavigationViewModel(nav);
            var subItems = new List<BreadCrumb>();

            if (viewModel != null)
            {
                subItems.Add(viewModel.NFSExports);
                subItems.Add(viewModel.CIFSShares);
                subItems.Add(viewModel.IGroups);
                subItems.Add(viewModel.Portsets);
            }

            return subItems;
        }

        private IEnumerable<BreadCrumb> AccessControlsMenuItems
        {
            get
            {
                return GetAccessControlsMenuItems(MainViewModel);
            }
        }

        private void AddLUNStorageBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            //We want to remove breadcrumbs matching the last parent:
            this.MainViewModel.RemoveElementsMatchingTheParent(StorageSystem);
           
            // Unlike the Data Protection, Virtualization and Access Controls helpers, no
            // text-based removal runs first; only the parent-based removal clears old crumbs.
            this.MainViewModel.BreadCrumbs.Add(this.LunStorage);
            // The 3rd Party Storage page also gets a Storage Containers shortcut, the same one
            // Disk Shelves adds.
            this.MainViewModel.Shortcuts.Add(this.StorageContainers);
        }

        public BreadCrumb LunStorage
        {
            get
            {
                return new BreadCrumb
                           {
                               Text = "3rd Party Storage",
                               NavigateCommand = new ComposableCommand(NavigateToLUNStorage),
                               Parent = this.StorageSystem
                           };
            }
        }

        private void AddGlobalNamespaceBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            //We want to remove breadcrumbs matching the last parent:
            this.MainViewModel.RemoveElementsMatchingTheParent(StorageSystem);

            // Appended directly after the parent-based removal, like the 3rd Party Storage crumb
            // but with no shortcut.
            this.MainViewModel.BreadCrumbs.Add(this.GlobalNamespace);
        }

        public BreadCrumb GlobalNamespace
        {
            get
            {
                // Built with no SubItems, so this crumb has no drop-down menu.
                return new BreadCrumb
                {
                    Text = "Global Namespace",
                    NavigateCommand = new ComposableCommand(NavigateToGlobalNamespace),
                    Parent = this.StorageSystem
                };
            }
        }

        /// <summary>
        /// Requires a "Home" crumb in the trail whose SubItems include "Storage System". If Home is
        /// missing, home is null and home.SubItems throws NullReferenceException; if the sub-item
        /// is missing, storageSystem.Parent throws. When a Storage System crumb already exists,
        /// nothing changes.
        /// </summary>
        public override void AddParentBreadCrumbIfDoesNotExists()
        {
            if (StorageSystem == null)
            {
                var home = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Home")).SingleOrDefault();
                // Collects every crumb except Home. For example, a trail "Home > A > B" yields [A,
                // B], leaving "Home > Storage System" after the steps below.
                var desiredCrumbs = (from crumb in MainViewModel.BreadCrumbs
                                     where !crumb.Equals(home)
                                     select crumb).ToList();
                // The query was materialised with ToList first because removing items from
                // BreadCrumbs while enumerating a live query over it would throw.
                desiredCrumbs.ForEach(crumb => MainViewModel.BreadCrumbs.Remove(crumb));
                // The crumb put into the trail is the same object held in Home's SubItems, not a
                // copy, so setting its Parent also changes the instance Home's menu refers to.
                storageSystem = home.SubItems.Where(crumb => crumb.Text.Equals("Storage System")).SingleOrDefault();
                storageSystem.Parent = home;
                MainViewModel.BreadCrumbs.Add(storageSystem);
            }
        }
    }
}
