/*
 * Backs the home page of a navigation tree by switching the main view model's current page to a
 * section view model and rebuilding the breadcrumb trail to match. Each public command, built once
 * in the constructor, runs a private NavigateTo method that calls NavigateToNewPage and then its
 * Add...BreadCrumb method. Those methods share MainViewModel.BreadCrumbs: they first call
 * RemoveElementsMatchingTheParent with the "Home" crumb, then append a freshly built crumb whose
 * Parent is Home. The Storage System and Network crumbs also carry sub-item lists read from the
 * matching section view model.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Consolidated;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    /// <summary>
    /// Home-level navigation: the commands here go to top-level sections. The Everything section
    /// has no command property and is reached only through the Everything crumb's own command.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class HomeNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Cache for the Home getter; it stays null while no crumb has the text "Home", so the
        /// lookup repeats on every access until one exists.
        /// </summary>
        private BreadCrumb home;

        public ComposableCommand NavigateToStorageSystemCmd { get; private set; }

        public ComposableCommand NavigateToHostsCmd { get; private set; }

        public ComposableCommand NavigateToSitesCmd { get; private set; }

        public ComposableCommand NavigateToNetworkCmd { get; private set; }

        public ComposableCommand NavigateToRulesCmd { get; private set; }

        public ComposableCommand NavigateToOptionsCmd { get; private set; }

        public ComposableCommand NavigateToGuidedTourCmd { get; private set; }

        public HomeNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            // Commands are assigned here, before any view is created, so bindings see non-null
            // commands.
            AttachCommand();
        }

        public override UserControl CreateView()
        {
            return new HomeNavigationView();
        }

        private void AttachCommand()
        {
            NavigateToStorageSystemCmd = new ComposableCommand(NavigateToStorageSystem);
            NavigateToHostsCmd = new ComposableCommand(NavigateToHosts);
            NavigateToSitesCmd = new ComposableCommand(NavigateToSites);
            NavigateToNetworkCmd = new ComposableCommand(NavigateToNetwork);
            NavigateToRulesCmd = new ComposableCommand(NavigateToRules);
            NavigateToOptionsCmd = new ComposableCommand(NavigateToOptions);
            NavigateToGuidedTourCmd = new ComposableCommand(NavigateToGuidedTour);
        }

        /// <summary>
        /// The same factory instance gets the page change, and then ShowFullWindowEditor is called
        /// on it once the crumb is in place.
        /// </summary>
        private void NavigateToEverything()
        {
            var everything = MainViewModel.ViewModelFactory.GetViewModel<EverythingNavigatorViewModel>();
            NavigateToNewPage(everything);
            AddEverythingBreadCrumb();
            everything.ShowFullWindowEditor();
        }

        private void NavigateToStorageSystem()
        {
            // A new StorageSystemNavigationViewModel is built on each navigation, unlike the
            // section view models taken from ViewModelFactory.
            NavigateToNewPage(new StorageSystemNavigationViewModel(MainViewModel));
            AddStorageSystemBreadCrumb();
        }

        private void NavigateToHosts()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<HostListViewModel>());
            AddHostsBreadCrumb();
        }

        private void NavigateToSites()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<SiteListViewModel>());
            AddSitesBreadCrumb();
        }

        private void NavigateToNetwork()
        {
            NavigateToNewPage(new NetworkNavigationViewModel(MainViewModel));
            AddNetworkBreadCrumb();
        }

        private void NavigateToRules()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<RulesNavigationViewModel>());
            AddRulesBreadCrumb();
        }

        private void NavigateToOptions()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<OptionsNavigationViewModel>());
            AddOptionsBreadCrumb();
        }

        private void NavigateToGuidedTour()
        {
            NavigateToNewPage(new GuidedTourNavigationViewModel(MainViewModel));
            AddGuidedTourBreadCrumb();
        }

        public BreadCrumb Home
        {
            // Matches on the exact text "Home". SingleOrDefault throws if two crumbs share that
            // text and returns null if there are none, in which case every new crumb gets a null
            // Parent.
            get { return home ?? (home = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Home")).SingleOrDefault()); }
        }

        public void AddStorageSystemBreadCrumb()
        {
            // Breadcrumbs are cleared under Home first. The lookup below then removes any "Storage
            // System" crumb that is still present, matching by text because each getter call
            // returns a new instance.
            MainViewModel.RemoveElementsMatchingTheParent(Home);
            var storageSystemCrumbs =
                MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Storage System")).SingleOrDefault();

            if (storageSystemCrumbs != null)
            {
                MainViewModel.BreadCrumbs.Remove(storageSystemCrumbs);
            }

            // Reading the property builds the crumb and its sub-items at this point, after the
            // page has changed, so the sub-items reflect whatever NavigationViewModel is current
            // now.
            var storageSystem = StorageSystem;

            MainViewModel.BreadCrumbs.Add(storageSystem);
        }

        public BreadCrumb StorageSystem
        {
            get
            {
                // Returns a new BreadCrumb on every read. Two reads are never the same object, so
                // code that removes crumbs matches them by text, not by reference.
                return new BreadCrumb()
                    {
                        Text = "Storage System",
                        NavigateCommand = new ComposableCommand(NavigateToStorageSystem),
                        SubItems = StorageSystemMenuItems,
                        Parent = Home
                    };
            }
        }

        private static IEnumerable<BreadCrumb> GetStorageSystemMenuItems(IControlOverallNavigation nav)
        {
            // If the current page is a StorageSystemNavigationViewModel, its crumbs are reused.
            // Otherwise the 'as' yields null and a new one is built, so the argument passed on is
            // never null here.
            return GetStorageSystemMenuItems(nav.NavigationViewModel as StorageSystemNavigationViewModel ??
                                             new StorageSystemNavigationViewModel(nav));
        }

        /// <summary>
        /// Returns the eight section crumbs in a fixed menu order, or an empty list when given
        /// null. Public so other code can build the same menu from a view model it already holds.
        /// </summary>
        public static IEnumerable<BreadCrumb> GetStorageSystemMenuItems(StorageSystemNavigationViewModel storageSystems)
        {
            var list = new List<BreadCrumb>();

            if (storageSystems != null)
            {
                list.Add(storageSystems.ClusterController);
                list.Add(storageSystems.DiskShelves);
                list.Add(storageSystems.StorageContainers);
                list.Add(storageSystems.DataProtection);
                list.Add(storageSystems.Virtualization);
                list.Add(storageSystems.AccessControls);
                list.Add(storageSystems.LunStorage);
                list.Add(storageSystems.GlobalNamespace);
            }

            return list;
        }

        private IEnumerable<BreadCrumb> StorageSystemMenuItems
        {
            // Re-evaluated on every read, so each StorageSystem crumb gets a list built at that
            // moment.
            get { return GetStorageSystemMenuItems(MainViewModel); }
        }

        /// <summary>
        /// Unlike the Storage System and Network methods, this one does no text lookup for an
        /// existing Everything crumb before adding.
        /// </summary>
        private void AddEverythingBreadCrumb()
        {
            MainViewModel.RemoveElementsMatchingTheParent(Home);
            MainViewModel.BreadCrumbs.Add(Everything);
        }

        private void AddHostsBreadCrumb()
        {
            MainViewModel.RemoveElementsMatchingTheParent(Home);
            var hosts = Hosts;
            MainViewModel.BreadCrumbs.Add(hosts);
        }

        private void AddSitesBreadCrumb()
        {
            MainViewModel.RemoveElementsMatchingTheParent(Home);
            var sites = Sites;
            MainViewModel.BreadCrumbs.Add(sites);
        }

        public BreadCrumb Everything
        {
            get
            {
                return new BreadCrumb()
                    {
                        Text = "Everything*",
                        NavigateCommand = new ComposableCommand(NavigateToEverything),
                        Parent = Home
                    };
            }
        }

        public BreadCrumb Hosts
        {
            get
            {
                return new BreadCrumb()
                    {
                        Text = "Hosts",
                        NavigateCommand = new ComposableCommand(NavigateToHosts),
                        Parent = Home
                    };
            }
        }

        public BreadCrumb Sites
        {
            get
            {
                return new BreadCrumb()
                    {
                        Text = "Sites",
                        NavigateCommand = new ComposableCommand(NavigateToSites),
                        Parent = Home
                    };
            }
        }

        /// <summary>
        /// Same sequence as AddStorageSystemBreadCrumb: clear under Home, remove any existing
        /// "Network" crumb by text, then add a freshly built one. SingleOrDefault throws if two
        /// "Network" crumbs exist.
        /// </summary>
        public void AddNetworkBreadCrumb()
        {
            MainViewModel.RemoveElementsMatchingTheParent(Home);
            var network = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Network")).SingleOrDefault();

            if (network != null)
            {
                MainViewModel.BreadCrumbs.Remove(network);
            }

            // The variable is reused for the new crumb, whose sub-items are computed at this point
            // from the current NavigationViewModel.
            network = Network;

            MainViewModel.BreadCrumbs.Add(network);
        }

        public BreadCrumb Network
        {
            get
            {
                return new BreadCrumb()
                    {
                        Text = "Network",
                        NavigateCommand = new ComposableCommand(NavigateToNetwork),
                        SubItems = NetworkMenuItems,
                        Parent = Home
                    };
            }
        }

        public static IEnumerable<BreadCrumb> GetNetworkMenuItems(IControlOverallNavigation nav)
        {
            // Reuses the current page when it is a NetworkNavigationViewModel and otherwise builds
            // one, so 'networks' is non-null when a constructor returns.
            var networks = nav.NavigationViewModel as NetworkNavigationViewModel ?? new NetworkNavigationViewModel(nav);
            var list = new List<BreadCrumb>();

            if (networks != null)
            {
                // Four crumbs are added in a fixed menu order, which is the order the Network
                // crumb's sub-items appear in.
                list.Add(networks.ControllerPorts);
                list.Add(networks.LogicalInterfaces);
                list.Add(networks.Switches);
                list.Add(networks.NetworkMapping);
            }

            return list;
        }

        private IEnumerable<BreadCrumb> NetworkMenuItems
        {
            // Rebuilt on every read, with no caching between crumbs.
            get { return GetNetworkMenuItems(MainViewModel); }
        }

        private void AddRulesBreadCrumb()
        {
            // Rules, Options, Hosts, Sites and Guided Tour all follow this same two-step pattern,
            // with no search for an older crumb of the same text.
            MainViewModel.RemoveElementsMatchingTheParent(Home);
            var rules = Rules;
            MainViewModel.BreadCrumbs.Add(rules);
        }

        public BreadCrumb Rules
        {
            get
            {
                return new BreadCrumb()
                    {
                        Text = "Rules",
                        NavigateCommand = new ComposableCommand(NavigateToRules),
                        Parent = Home
                    };
            }
        }

        private void AddOptionsBreadCrumb()
        {
            MainViewModel.RemoveElementsMatchingTheParent(Home);
            var options = Options;
            MainViewModel.BreadCrumbs.Add(options);
        }

        public BreadCrumb Options
        {
            get
            {
                // The display text differs from the property name. Only "Home", "Storage System"
                // and "Network" are matched by text elsewhere in this class.
                return new BreadCrumb()
                    {
                        Text = "SDS Options",
                        NavigateCommand = new ComposableCommand(NavigateToOptions),
                        Parent = Home
                    };
            }
        }

        private void AddGuidedTourBreadCrumb()
        {
            MainViewModel.RemoveElementsMatchingTheParent(Home);
            var guidedTour = GuidedTour;
            MainViewModel.BreadCrumbs.Add(guidedTour);
        }

        public BreadCrumb GuidedTour
        {
            get
            {
                // As with the other getters, the command points back to NavigateToGuidedTour, so
                // clicking the crumb repeats the full navigation and rebuilds the trail.
                return new BreadCrumb()
                    {
                        Text = "Guided Tour",
                        NavigateCommand = new ComposableCommand(NavigateToGuidedTour),
                        Parent = Home
                    };
            }
        }

    }
}
