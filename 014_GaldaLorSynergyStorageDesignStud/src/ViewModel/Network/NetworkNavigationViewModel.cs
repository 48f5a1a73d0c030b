/*
 * Builds navigation for the network section: each of the four commands gets its target view model
 * from the factory, switches to that page and then rebuilds the breadcrumb trail so it reads Home,
 * Network, page. The Network property searches the main trail for the "Network" crumb on every
 * read. AddParentBreadCrumbIfDoesNotExists inserts that crumb when it is missing, after first
 * clearing every crumb except Home. Each Add...BreadCrumb method then passes Network to
 * RemoveElementsMatchingTheParent and appends a freshly built crumb whose command repeats the same
 * navigation. ConvertToApplicableSelection narrows an outside selection to what this section
 * accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts;




namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]

    public partial class NetworkNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The commands are built here, so the four command properties are set before any view can
        /// bind to them.
        /// </summary>
        public NetworkNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            AttachCommand();
        }

        public override UserControl CreateView()
        {
            return new NetworkNavigationView();
        }

        public ComposableCommand NavigateToControllerPortsCmd { get; private set; }
        public ComposableCommand NavigateToLogicalInterfaceCmd { get; private set; }
        public ComposableCommand NavigateToSwitchesCmd { get; private set; }
        public ComposableCommand NavigateToNetworkMappingCmd { get; private set; }

        private void AttachCommand()
            {
                NavigateToControllerPortsCmd = new ComposableCommand(NavigateToControllerPorts);
                NavigateToLogicalInterfaceCmd = new ComposableCommand(NavigateToLogicalInterface);
                NavigateToSwitchesCmd = new ComposableCommand(NavigateToSwitches);
                NavigateToNetworkMappingCmd = new ComposableCommand(NavigateToNetworkMapping);

            }

        /// <summary>
        /// Holds the last Network crumb that was found or inserted; the Network getter overwrites
        /// it on every read.
        /// </summary>
        private BreadCrumb network;

        private BreadCrumb Network
        {
            get
            {
                // SingleOrDefault returns null when no crumb has the text "Network" and throws
                // when more than one does.
                network = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Network")).SingleOrDefault();
                return network;
            }
        }
        /// <summary>
        /// this method generates bread crumb whenever user
        /// navigates to controller ports
        /// </summary>
        private void NavigateToControllerPorts()
        {
            // The page changes before the crumb is added; the crumb's own command calls this
            // method again, so clicking it repeats both steps.
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<ControllerPortsNavigationViewModel>());
            AddControllerPortsBreadCrumb();
        }
        private void NavigateToLogicalInterface()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<LIFNavigationViewModel>());
            AddLogicalInterfaceBreadCrumb();

        }
        private void NavigateToSwitches()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<SwitchesViewModel>());
            AddSwitchesBreadCrumb();
        }
        private void NavigateToNetworkMapping()
        {
            // Kept in a local because the same instance must receive the display call after
            // navigation.
            var viewModel = MainViewModel.ViewModelFactory.GetViewModel<INetworkMappingNavigationViewModel>();
            NavigateToNewPage(viewModel);
            AddNetworkMappingBreadCrumb();
            // Runs only after the page switch and the new crumb are in place.
            viewModel.ShowINetworkMappingAndDisplayView();

        }



        private void AddControllerPortsBreadCrumb()
        {

            // Ensures the trail holds Home and then Network, so Network is non-null for the trim
            // and for the new crumb's Parent.
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Network);
            MainViewModel.BreadCrumbs.Add(ControllerPorts);
        }

        /// <summary>
        /// Every read builds a new crumb, and its Parent is taken from the trail at that moment.
        /// </summary>
        public BreadCrumb ControllerPorts
        {
            get
            {
                return new BreadCrumb
                {
                    Text = "Controller Ports",
                    NavigateCommand = new ComposableCommand(NavigateToControllerPorts),
                    Parent = Network
                };
            }
        }

        private void AddLogicalInterfaceBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Network);
            MainViewModel.BreadCrumbs.Add(LogicalInterfaces);
            // Also appends a fresh Controller Ports crumb to Shortcuts each time this runs.
            MainViewModel.Shortcuts.Add(ControllerPorts);
        }
        
        public BreadCrumb LogicalInterfaces
        {
            get
            {
                return new BreadCrumb
                {
                    Text = "Logical Interfaces",
                    NavigateCommand = new ComposableCommand(NavigateToLogicalInterface),
                    Parent = Network
                };
            }
        }

        /// <summary>
        /// Unlike the other navigate methods, this adds the crumb before changing the page, and
        /// that crumb hangs off Home rather than Network.
        /// </summary>
        private void NavigateToHosts()
        {
            AddHostsBreadCrumb();
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<HostListViewModel>());
        }

        private void AddHostsBreadCrumb()
        {
            // Home is found by its text; SingleOrDefault yields null if it is absent.
            MainViewModel.RemoveElementsMatchingTheParent(MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Home")).SingleOrDefault());
            MainViewModel.BreadCrumbs.Add(this.Hosts);
        }


        private BreadCrumb Hosts
        {
            get
            {
                return new BreadCrumb
                {
                    //Display Text
                    Text = "Hosts",
                    //Command: Next Action if Clicked
                    NavigateCommand = new ComposableCommand(NavigateToHosts),
                    Parent = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Home")).SingleOrDefault(),
                };
            }
        }

        private void AddSwitchesBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Network);
            MainViewModel.BreadCrumbs.Add(Switches);
        }
        public BreadCrumb Switches
        {
            get
            {
                return new BreadCrumb
                {
                    //Display Text
                    Text = "Switches",
                    //Command: Next Action if Clicked
                    NavigateCommand = new ComposableCommand(NavigateToSwitches),
                    Parent = Network,
                };
            }
        }
        private void AddNetworkMappingBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Network);
            MainViewModel.BreadCrumbs.Add(NetworkMapping);
        }
        public BreadCrumb NetworkMapping
        {
            get
            {
                return new BreadCrumb
                {
                    Text = "Port Mapping",
                    NavigateCommand = new ComposableCommand(NavigateToNetworkMapping),
                    Parent = Network
                };
            }
        }

        /// <summary>
        /// The following method creates parent bread crumb 
        /// </summary>
        public override void AddParentBreadCrumbIfDoesNotExists()
        {
            // Reading Network searches the trail again, so the rebuild runs only when no "Network"
            // crumb is present.
            if (Network == null)
            {
                // Requires exactly one Home crumb, whose SubItems contain the Network crumb used
                // below.
                var home = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Home")).SingleOrDefault();

                // ToList takes a snapshot first, so removing crumbs does not change the sequence
                // while it is being enumerated.
                var needTobeRemoved = MainViewModel.BreadCrumbs.Where(crumb => !crumb.Equals(home)).ToList();
                needTobeRemoved.ForEach(crumb => MainViewModel.BreadCrumbs.Remove(crumb));
                network = home.SubItems.Where(crumb => crumb.Text.Equals("Network")).SingleOrDefault();
                // Linking Network to Home lets crumbs whose Parent is Network chain back to Home.
                network.Parent = home;

                MainViewModel.BreadCrumbs.Add(network);
            }

        }

        /// <summary>
        /// the following method is incharge of taking generic selection and 
        /// returning the only selection form model things that the network vm accepts
        /// </summary>
        public override object ConvertToApplicableSelection(object foreign)
        {
            // A non-null result from the converter (a controller or storage system) is returned as
            // it is.
            var naiveSelection = NavigationSelectionConverter.ConvertToControllerOrStorageSystem(foreign);

            if (naiveSelection == null)
            {
                // Example: a Cluster selection, which the converter maps to null, is passed
                // through unchanged; any other unmatched object leaves PreservedState as the
                // selection.
                if (foreign is GaldaLor.Synergy.Model.Things.Cluster)
                    return foreign;
                else
                    return PreservedState;
            }
            return naiveSelection;
        }

    }
}
