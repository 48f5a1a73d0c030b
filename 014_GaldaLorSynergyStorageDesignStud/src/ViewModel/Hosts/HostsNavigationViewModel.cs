/*
 * Drives navigation within the hosts area: three commands each ask the main view model's factory
 * for a page view model, switch to it, then rebuild the breadcrumb trail. The trail is first
 * reduced to Home followed by the Hosts crumb taken from Home's sub-items, trimmed after that
 * crumb, and then given a crumb for the chosen page. The private Hosts property finds the live
 * "Hosts" crumb by its text. Host, MappedStorage and Applications each build fresh crumbs whose
 * commands re-enter these navigation methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts

{
    [AutoNotifyPropertyChanged]
    public class HostsNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the last Hosts crumb found; it is overwritten on every read of Hosts and by
        /// AddParentBreadCrumbIfDoesNotExists.
        /// </summary>
        private BreadCrumb hosts;

        public ComposableCommand NavigateToHostsCmd { get; private set; }

        public ComposableCommand NavigateToMappedStorageCmd { get; private set; }

        public ComposableCommand NavigateToApplicationCmd { get; private set; }

        public HostsNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            AttachCommand();
        }

        public override UserControl CreateView()
        {
            return new HostsNavigationView();
        }
        /// <summary>
        /// Runs from the constructor, so the three commands exist before the view binds to them.
        /// </summary>
        private void AttachCommand()
        {
           
            NavigateToHostsCmd = new ComposableCommand(NavigateToHosts);
            NavigateToMappedStorageCmd = new ComposableCommand(NavigateToMappedStorage);
            NavigateToApplicationCmd = new ComposableCommand(NavigateToApplications);
        }
        private BreadCrumb Hosts
        {
            get
            {
                // SingleOrDefault yields null when no crumb is titled "Hosts" and throws if more
                // than one is; the text match is exact and case-sensitive.
                hosts = MainViewModel.BreadCrumbs.Where(
                crumb => crumb.
                Text.Equals("Hosts")).SingleOrDefault();
                return hosts;
            }
        }

        private void NavigateToHosts()
        {
            // The page is switched first and the trail updated after it.
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<HostListViewModel>());
            AddHostsBreadCrumb();
        }
        private void NavigateToMappedStorage()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<HostsMappedStorageViewModel>());
            AddMappedStorageBreadCrumb();
        }

        private void NavigateToApplications()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<HostsApplicationsViewModel>());
            AddApplicationsBreadCrumb();
        }

        private void AddHostsBreadCrumb()
        {
            // Ensures the trail begins Home, Hosts before trimming whatever follows the Hosts
            // crumb.
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Hosts);
            // Hosts is looked up again here; a fresh Host crumb is appended only when the trail
            // still has none titled "Hosts".
            if (Hosts == null)
            {
                MainViewModel.BreadCrumbs.Add(Host);
            }
        }

        /// <summary>
        /// Builds a new crumb on each read; clicking it runs NavigateToHosts again.
        /// </summary>
        public BreadCrumb Host
        {
            get
            {
                var hosts = new BreadCrumb
                {
                    Text ="Hosts",
                    NavigateCommand = new ComposableCommand(NavigateToHosts)
                    
                };
                return hosts;
            }
        }

        private void AddMappedStorageBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Hosts);
            // The mapped-storage crumb is appended after the trim with no check for an existing
            // one.
            MainViewModel.BreadCrumbs.Add(MappedStorage);
        }

        /// <summary>
        /// Builds a new crumb per read, linked back to NavigateToMappedStorage.
        /// </summary>
        public BreadCrumb MappedStorage
        {
            get
            {
                var mappedStorage = new BreadCrumb
                {
                    Text ="Mapped Storage",
                    NavigateCommand = new ComposableCommand(NavigateToMappedStorage)
                };
                return mappedStorage;
            }
        }
        private void AddApplicationsBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Hosts);
            MainViewModel.BreadCrumbs.Add(Applications);
        }

        /// <summary>
        /// Builds a new crumb per read, linked back to NavigateToApplications.
        /// </summary>
        public BreadCrumb Applications
        {
            get
            {
                var mappedStorage = new BreadCrumb
                {
                    Text ="Applications",
                    NavigateCommand = new ComposableCommand(NavigateToApplications)
                };
                return mappedStorage;
            }
        }
        /// <summary>
        /// Acts only when no Hosts crumb is present. It then removes every crumb except Home and
        /// appends Home's own "Hosts" sub-item, so Home, Storage, Pools becomes Home, Hosts. It
        /// relies on a crumb titled "Home" being present.
        /// </summary>
        public override void AddParentBreadCrumbIfDoesNotExists()
        {
            if (Hosts == null)
            {
                var home = MainViewModel.BreadCrumbs.Where(
                    crumb => crumb.
                    Text.Equals("Home")).SingleOrDefault();
                // Copied to a list first so the observable collection isn't changed while it is
                // being enumerated.
                var crumbCollections = MainViewModel.BreadCrumbs.Where(crumb => !crumb.Equals(home)).ToList();
                crumbCollections.ForEach(crumb => MainViewModel.BreadCrumbs.Remove(crumb));
                hosts = home.SubItems.Where(
                crumb => crumb.
                Text.Equals("Hosts")).SingleOrDefault();
                MainViewModel.BreadCrumbs.Add(hosts);
            }
        }

    }

}
