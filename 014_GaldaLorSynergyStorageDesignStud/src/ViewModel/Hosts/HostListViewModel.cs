/*
 * Presents the scenario's top-level hosts and opens a detail editor for the selected host or card.
 * The list holds only physical hosts and virtual hosts that have no parent, and is rebuilt
 * whenever the scenario's host collection changes or any host reports a change to ParentHost. The
 * constructor subscribes to each host's PropertyChanged and registers a weak collection listener,
 * so changes reach ReceiveWeakEvent and OnHostPropertyChange, which both re-filter. Dropping a
 * virtual host onto a non-virtual host that runs a virtualization operating system makes the
 * dropped host its child.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Telerik.Windows.Controls.DragDrop;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts
{

    #region comments about this class
    // Naming Convention : When creating new [View]Model class, 
    // you will use the naming convention 
    // [View]Model: [Usage]ViewModel, [UI-Association]View
    // [UI-Association] server as a postfix to indicate with View is associated with current class
    // with this naming convention, we will expect a pair of ctivity.[usage].View and .ViewModel.[Usage]ViewModel to be put in same 
    // folder.
    #endregion

    [AutoNotifyPropertyChanged]
    public class HostListViewModel : BaseNavigationViewModel, IWeakEventListener
    {
        public ComposableCommand DragCommand { get; private set; }
        public ComposableCommand DropCommand { get; private set; }

        public HostListViewModel(IControlOverallNavigation parentViewModel) 
		: base(parentViewModel)
        {
            // ScenarioModel must be assigned first, because InitializeHosts and the subscriptions
            // below read it.
            this.ScenarioModel = parentViewModel.ScenarioModel;
            AttachCommand();

            InitializeHosts();
            this.ScenarioModel.Hosts.ToList().ForEach(host =>
            {
                // Removing the handler before adding it keeps one subscription per host, even for
                // a host that was already subscribed.
                host.PropertyChanged -= OnHostPropertyChange;
                host.PropertyChanged += OnHostPropertyChange;
            });
            // The WPF weak event manager delivers collection changes to ReceiveWeakEvent without
            // the host collection holding a strong reference to this view model.
            System.Collections.Specialized.CollectionChangedEventManager.AddListener(this.ScenarioModel.Hosts, this);
        }

        public void AttachCommand()
        {
            DragCommand = new ComposableCommand((param) => DragSystem(param));
            DropCommand = new ComposableCommand((param) => DropSystem(param));
        }

        private void DragSystem(object param)
        {
            // The as-casts do not check for null, so param must be a DragDropParameter.
            DragDropParameter dragDropParameter = param as DragDropParameter;
            IEnumerable<object> draggedData = dragDropParameter.DraggedItem as IEnumerable<object>;
            if (dragDropParameter.DragStatus == DragStatus.DragComplete)
            {
                if (draggedData != null)
                {
                    if (draggedData != null && draggedData.FirstOrDefault().GetType() == typeof(Host))
                    {
                        Host host = draggedData.FirstOrDefault() as Host;
                        if (host.Cards.Count <= 0 && host.Initiators.Count <= 0)
                        {
                        }
                        else
                        {
                        }
                    }
                }
            }
        }

        private void DropSystem(object param)
        {
            DragDropParameter dragDropParameter = param as DragDropParameter;
            IEnumerable<object> draggedData = dragDropParameter.DraggedItem as IEnumerable<object>;
            object dropItem = dragDropParameter.DroppedItem;

            // Parent --> Child
            if (dragDropParameter.DragStatus == DragStatus.DropComplete && draggedData != null)
            {
                Host namedParent = dropItem as Host;
                Host child = draggedData.FirstOrDefault() as Host;

                // The drop target must be a non-virtual host running a virtualization operating
                // system; any other target leaves the dragged host unchanged.
                if (namedParent != null && child != null && namedParent.Type != Host.HostType.VIRTUAL && namedParent.IsVirtualizationOperatingSystem())
                {
                    if (child.Type == Host.HostType.VIRTUAL && !child.IsVirtualizationOperatingSystem())
                    {
                        // Setting ParentHost makes OnHostPropertyChange re-filter if the host
                        // raises a change for it, and the child then drops out of the top-level
                        // list because it now has a parent.
                        child.ParentHost = namedParent;
                        child.Type = Host.HostType.VIRTUAL;
                    }
                }
            }
        }

        // Scenario

        #region ScenarioModel
        public ScenarioModel ScenarioModel { get; private set; }
        #endregion

        // Hosts

        #region Hosts

        public Collection<Host> Hosts { get; set; }

        private void InitializeHosts()
        {
            // Example: a physical host and an unparented virtual host are both kept, while a
            // virtual host whose ParentHost is set is left out. Hosts of any other type are also
            // left out.
            IEnumerable<Host> hosts = this.ScenarioModel.Hosts.Where(host => host.Type == Host.HostType.PHYSICAL || (host.Type == Host.HostType.VIRTUAL && host.ParentHost == null));
            this.Hosts = new Collection<Host>(hosts.ToList());
            // The list is a new one each time; the unwoven aspect would announce it.
            OnPropertyChanged("Hosts");
        }
        #endregion

        // selected item

        #region SelectedItem
        private object selectedItem;

        /// <summary>
        /// Gets or sets the SelectedItem
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // The setter does not assign the field itself; SwitchToEditorWindow stores the
                // value after switching editors.
                SwitchToEditorWindow(value);
            }
        }
        #endregion

        /// <summary>
        /// A Host opens HostDetailsViewModel and a Card opens HostAdapterDetailsViewModel. Any
        /// other value, null included, opens no editor but is still stored as the selection and as
        /// PreservedState.
        /// </summary>
        public override void SwitchToEditorWindow(Object value)
        {
            if (value is Host)
            {
                Host host = value as Host;
                this.SwitchToEditor(new HostDetailsViewModel(host, this.ScenarioModel), false, null);
            }
            else if (value is Card)
            {
                Card hostAdapter = value as Card;
                this.SwitchToEditor(new HostAdapterDetailsViewModel(hostAdapter, this.ScenarioModel), false, null);
            }

            selectedItem = value;
            this.PreservedState = value;
        }

        /// <summary>
        /// Materialize a View User control for current viewmodel
        /// </summary>
        /// <returns>View</returns>
        public override UserControl CreateView()
        {
            return new HostListView();
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(System.Collections.Specialized.CollectionChangedEventManager))
            {
                // Hosts added to the collection get the handler here before the list is rebuilt,
                // so their later ParentHost changes also re-filter.
                ScenarioModel.Hosts.ToList().ForEach(host =>
                {
                    host.PropertyChanged -= OnHostPropertyChange;
                    host.PropertyChanged += OnHostPropertyChange;
                });

                InitializeHosts();
            }

            // A change to Name is raised for every weak event received, including events from
            // other managers, and true is returned so the event counts as handled.
            OnPropertyChanged("Name");
            return true;
        }


        private void OnHostPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Only ParentHost affects which hosts pass the top-level filter, so changes to other
            // properties are ignored.
            if(e.PropertyName == "ParentHost")
            {
                InitializeHosts();
            }
        }
    }
}
