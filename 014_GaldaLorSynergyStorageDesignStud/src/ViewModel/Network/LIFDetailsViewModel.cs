namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Model.Validation;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// View model class for LIF details view
    /// </summary>
    public class LIFDetailsViewModel : NetworkViewModelBase, IWeakEventListener
    {
        /// <summary>
        /// Gets the lif.
        /// </summary>
        public LIF Lif { get; private set; }

        /// <summary>
        /// Selected controller
        /// </summary>
        private Controller selectedController;

        /// <summary>
        /// Cluster object
        /// </summary>
        private Cluster cluster;

        /// <summary>
        /// Initializes a new instance of the LIFDetailsViewModel class
        /// </summary>
        /// <param name="lif">Selected lif</param>
        public LIFDetailsViewModel(LIF lif)
        {
            InitializeViewModel(lif);
        }

        /// <summary>
        /// Initializes a new instance of the LIFDetailsViewModel class
        /// </summary>
        /// <param name="lif">Selected lif</param>
        /// <param name="node">Selected node</param>
        public LIFDetailsViewModel(LIF lif, Controller node)
        {
            this.InitializeViewModel(lif);
            this.selectedController = node;

            // The node only supplies the cluster when neither the SVM nor the port of the LIF
            // already gave one.
            if (this.cluster == null && node != null)
            {
                this.cluster = node.StorageSystem.Cluster;
            }
        }

        /// <summary>
        /// Initializes a new instance of the LIFDetailsViewModel class
        /// </summary>
        /// <param name="lif">Selected lif</param>
        /// <param name="cluster">Selected cluster</param>
        public LIFDetailsViewModel(LIF lif, Cluster cluster)
        {
            this.InitializeViewModel(lif);
            // A passed cluster always replaces the one derived from the LIF, even when the
            // argument is null.
            this.cluster = cluster;
        }

        /// <summary>
        /// Initializes the view model with given lif object
        /// </summary>
        /// <param name="lif">Lif object</param>
        private void InitializeViewModel(LIF lif)
        {
            this.EditingObject = this.Lif = lif;
            this.ObjectTitle = "LIF Details";

            // The cluster is taken from the SVM first and from the port's node second. The port
            // branch casts with "as", so a port whose controller is not a Controller throws here.
            if (this.Lif.VServer != null)
            {
                this.cluster = this.Lif.VServer.Cluster;
            }
            else if (this.Lif.Port != null)
            {
                this.cluster = (this.Lif.Port.Controller as Controller).StorageSystem.Cluster;
            }

            // Subscribe to property changed events
            PropertyChangedEventManager.AddListener(this.Lif, this, string.Empty);
        }

        /// <summary>
        /// Do LIF specific navigation logic here
        /// </summary>
        /// <param name="sds">Main view model instance</param>
        protected override void NavigateTo(IControlOverallNavigation sds)
        {
            this.mainViewModel = sds;

            // Add LIFs section to breadcrumb list
            this.AddBreadCrumb("Logical Interfaces", sds.HomeNavigationViewModel.Network);

            // Navigate to LIF navigation view
            LIFNavigationViewModel lifNavigationViewModel = new LIFNavigationViewModel(sds);
            this.NavigateToNewPage(sds, lifNavigationViewModel);
        }

        /// <summary>
        /// Set the Vserver property
        /// </summary>
        /// <param name="vserver">Vserver value</param>
        private void SetVServer(VServer vserver)
        {
            this.Lif.VServer = vserver;
        }

        /// <summary>
        /// Creates and returns the object of user control that represents the current
        /// view model.
        /// </summary>
        /// <returns>Returns view created as used control</returns>
        public override UserControl CreateView()
        {
            return new View.Network.LIFDetailsView();
        }

        /// <summary>
        /// Gets the Controllers list of the selected cluster 
        /// </summary>
        public IEnumerable<Controller> Controllers
        {
            get
            {
                if (this.cluster != null)
                {
                    // With a known cluster the nodes of all its storage systems are listed;
                    // otherwise every Controller in the model is offered.
                    return this.cluster.StorageSystems.SelectMany(system => system.Controllers);
                }
                else
                {
                    return this.Lif.Model.OfType<Controller>();
                }
            }
        }

        /// <summary>
        /// Gets the SVM list of the current cluster
        /// </summary>
        public IEnumerable<VServer> VServers
        {
            get
            {
                // The SVM list follows the current SVM's cluster first, then the port's node
                // cluster; with neither set the list is null, not empty.
                if (this.Lif.VServer != null)
                {
                    return this.Lif.VServer.Cluster.VServers;
                }
                else if (this.Lif.Port != null)
                {
                    return (this.Lif.Port.Controller as Controller).StorageSystem.Cluster.VServers;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the ports list of the selected Node
        /// </summary>
        public IEnumerable<IPort> Ports
        {
            get
            {
                // Only leaf ports are offered: a derivable port that still has derived derivable
                // ports (for example a port carrying VLANs) is hidden, while VLANs are always
                // listed. Returns null until a node is chosen.
                return null == this.selectedController ? null : this.selectedController.Ports.OfType<IPort>().Where(
                    (port) =>
                    (port is IDerivableNetworkPort && ((IDerivableNetworkPort)port).DerivedPorts.OfType<IDerivableNetworkPort>().Count() == 0) ||
                     port is VLAN
                );
            }
        }

        /// <summary>
        /// Gets or sets the Controller
        /// </summary>
        public Controller Controller
        {
            get
            {
                // Take the controller of the port if a port is set
                if (this.Lif.Port != null)
                {
                    // A set port always wins over the node chosen in the view, so reading
                    // Controller overwrites selectedController with the port's node on every get.
                    this.selectedController = this.Lif.Port.Controller as Controller;
                }

                return this.selectedController;
            }

            set
            {
                this.selectedController = value;

                // As with a node passed to the constructor, the chosen node supplies the cluster
                // when neither the SVM nor the port of the LIF gave one.
                if (this.cluster == null && value != null)
                {
                    this.cluster = value.StorageSystem.Cluster;
                }

                this.OnPropertyChanged("Ports");

                // For roles other than Data and ClusterMgmt the SVM follows the node: the SVM
                // whose name equals the node name is picked, or null. A null value here would
                // throw on selectedController.Name.
                if (this.Lif.LIFRole != LIF.LIFRoleType.data && this.Lif.LIFRole != LIF.LIFRoleType.clusterManagement)
                {
                    this.Lif.VServer = this.cluster.VServers.Where(v => v.Name == this.selectedController.Name).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Lif type - Data
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsCIFSEnabled", "IsISCSIEnabled", "IsFlexCacheEnabled", "IsNFSEnabled", "IsFCPEnabled", "IsNoneEnabled")]
        public bool IsDataRole
        {
            get
            {
                return this.Lif.LIFRole == LIF.LIFRoleType.data;
            }

            set
            {
                using (UndoGroupWrapperFactory.GetUndoGroupWrapper(this.Lif, "Update Lif Role"))
                {
                    if (value)
                    {
                        this.Lif.LIFRole = LIF.LIFRoleType.data;

                        // The Data role needs a Data SVM; when the current one is missing or of
                        // another type the first Data SVM of the cluster is taken, or null if the
                        // cluster has none. While no cluster is known (no SVM, port or chosen
                        // node) the SVM is left as it is.
                        if (this.cluster != null && (this.Lif.VServer == null || this.Lif.VServer.VserverType != VServerType.data))
                        {
                            this.SetVServer(this.cluster.VServers.Where(v => v.VserverType == VServerType.data).FirstOrDefault());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Lif type - Cluster
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsCIFSEnabled", "IsISCSIEnabled", "IsFlexCacheEnabled", "IsNFSEnabled", "IsFCPEnabled", "IsNoneEnabled")]
        public bool IsClusterRole
        {
            get
            {
                return this.Lif.LIFRole == LIF.LIFRoleType.cluster;
            }

            set
            {
                using (UndoGroupWrapperFactory.GetUndoGroupWrapper(this.Lif, "Update Lif Role"))
                {
                    if (value)
                    {
                        this.Lif.LIFRole = LIF.LIFRoleType.cluster;

                        // For Cluster, NodeMgmt and InterCluster roles the SVM is looked up by the
                        // node name of the port, so nothing changes while no port is set; a
                        // missing match sets the SVM to null.
                        if (this.Lif.VServer == null || this.Lif.VServer.VserverType != VServerType.cluster)
                        {
                            if (this.Lif.Port != null)
                            {
                                this.SetVServer(this.cluster.VServers.Where(v => v.Name == this.Lif.Port.Controller.Name).FirstOrDefault());
                            }
                        }
                    }

                    // Protocols are cleared even when value is false, so unchecking a radio button
                    // in the role group also wipes the data protocols inside the same undo group.
                    this.ResetDataProtocols();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Lif type - NodeMgmt
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsCIFSEnabled", "IsISCSIEnabled", "IsFlexCacheEnabled", "IsNFSEnabled", "IsFCPEnabled", "IsNoneEnabled")]
        public bool IsNodeMgmtRole
        {
            get
            {
                return this.Lif.LIFRole == LIF.LIFRoleType.nodeManagement;
            }

            set
            {
                using (UndoGroupWrapperFactory.GetUndoGroupWrapper(this.Lif, "Update Lif Role"))
                {
                    if (value)
                    {
                        this.Lif.LIFRole = LIF.LIFRoleType.nodeManagement;

                        if (this.Lif.VServer == null || this.Lif.VServer.VserverType != VServerType.cluster)
                        {
                            if (this.Lif.Port != null)
                            {
                                this.SetVServer(this.cluster.VServers.Where(v => v.Name == this.Lif.Port.Controller.Name).FirstOrDefault());
                            }
                        }
                    }

                    this.ResetDataProtocols();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Lif type - ClusterMgmt
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsCIFSEnabled", "IsISCSIEnabled", "IsFlexCacheEnabled", "IsNFSEnabled", "IsFCPEnabled", "IsNoneEnabled")]
        public bool IsClusterMgmtRole
        {
            get
            {
                return this.Lif.LIFRole == LIF.LIFRoleType.clusterManagement;
            }

            set
            {
                using (UndoGroupWrapperFactory.GetUndoGroupWrapper(this.Lif, "Update Lif Role"))
                {
                    if (value)
                    {
                        this.Lif.LIFRole = LIF.LIFRoleType.clusterManagement;

                        if (this.Lif.VServer == null || this.Lif.VServer.VserverType != VServerType.admin)
                        {
                            if (this.Lif.Port != null)
                            {
                                // The admin SVM is found by matching the cluster name, but the
                                // lookup still only runs when a port is set.
                                this.SetVServer(this.cluster.VServers.Where(v => v.Name == this.cluster.Name).FirstOrDefault());
                            }
                        }
                    }
                }

                // Unlike the other role setters, this reset runs after the undo group has closed,
                // and it runs even when the value is false, so the protocol changes are recorded
                // outside the "Update Lif Role" group.
                this.ResetDataProtocols();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Lif type - InterCluster
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsCIFSEnabled", "IsISCSIEnabled", "IsFlexCacheEnabled", "IsNFSEnabled", "IsFCPEnabled", "IsNoneEnabled")]
        public bool IsInterClusterRole
        {
            get
            {
                return this.Lif.LIFRole == LIF.LIFRoleType.intercluster;
            }

            set
            {
                using (UndoGroupWrapperFactory.GetUndoGroupWrapper(this.Lif, "Update Lif Role"))
                {
                    if (value)
                    {
                        this.Lif.LIFRole = LIF.LIFRoleType.intercluster;

                        if (this.Lif.VServer == null || this.Lif.VServer.VserverType != VServerType.cluster)
                        {
                            if (this.Lif.Port != null)
                            {
                                this.SetVServer(this.cluster.VServers.Where(v => v.Name == this.Lif.Port.Controller.Name).FirstOrDefault());
                            }
                        }
                    }

                    this.ResetDataProtocols();
                }
            }
        }

        #region DataProtocolProperties

        /// <summary>
        /// Gets or sets a value indicating whether DataProtocolCifs is enabled
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsISCSIEnabled", "IsNoneEnabled")]
        public bool AllowCifsProtocol
        {
            get
            {
                return this.Lif.DataProtocolCifs;
            }

            set
            {
                this.Lif.DataProtocolCifs = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether DataProtocolFlexCache is enabled
        /// </summary>
        public bool AllowFlexCacheProtocol
        {
            get
            {
                return this.Lif.DataProtocolFlexCache;
            }

            set
            {
                this.Lif.DataProtocolFlexCache = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether DataProtocolNfs is enabled
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsISCSIEnabled", "IsNoneEnabled")]
        public bool AllowNfsProtocol
        {
            get
            {
                return this.Lif.DataProtocolNfs;
            }

            set
            {
                this.Lif.DataProtocolNfs = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether DataProtocolFcp is enabled
        /// </summary>
        public bool AllowFcpProtocol
        {
            get
            {
                return this.Lif.DataProtocolFcp;
            }

            set
            {
                this.Lif.DataProtocolFcp = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether DataProtocolIscsi is enabled
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsCIFSEnabled", "IsFlexCacheEnabled", "IsNFSEnabled", "IsNoneEnabled")]
        public bool AllowIscsiProtocol
        {
            get
            {
                return this.Lif.DataProtocolIscsi;
            }

            set
            {
                this.Lif.DataProtocolIscsi = value;

                // Turning iSCSI on always clears FlexCache; turning it off leaves FlexCache
                // unchanged, so unchecking iSCSI does not restore an earlier FlexCache choice.
                if (value)
                {
                    this.AllowFlexCacheProtocol = !value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether None protocol is enabled
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsCIFSEnabled", "IsISCSIEnabled", "IsFlexCacheEnabled", "IsNFSEnabled", "IsFCPEnabled")]
        public bool AllowNone
        {
            get
            {
                return this.Lif.DataProtocolNone;
            }

            set
            {
                this.Lif.DataProtocolNone = value;

                if (value)
                {
                    // Choosing None clears iSCSI and FlexCache through their own properties so the
                    // LIF and derived enable flags stay in step; CIFS, NFS and FCP are left as
                    // they are and are only disabled in the view by IsCIFSEnabled, IsNFSEnabled
                    // and IsNoneEnabled.
                    this.AllowIscsiProtocol = !value;
                    this.AllowFlexCacheProtocol = !value;
                }
            }
        }

        #endregion

        #region Disable controls

        /// <summary>
        /// Gets a value indicating whether Data role is enabled
        /// </summary>
        public bool IsDataRoleEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether Cluster role is enabled
        /// </summary>
        public bool IsClusterRoleEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether Node Mgmt role is enabled
        /// </summary>
        public bool IsNodeMgmtRoleEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether Cluster Mgmt role is enabled
        /// </summary>
        public bool IsClusterMgmtRoleEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether Inter Cluster role is enabled
        /// </summary>
        public bool IsInterClusterRoleEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether CIFS protocol is enabled
        /// </summary>
        public bool IsCIFSEnabled
        {
            get 
            {
                // CIFS, NFS, FlexCache and None are offered only for the Data role on a port that
                // is not a PhysicalBlockPort, and are greyed out while iSCSI or None is chosen.
                return this.Lif.LIFRole == LIF.LIFRoleType.data &&
                this.Lif.Port as PhysicalBlockPort == null &&
                !this.AllowIscsiProtocol && !this.AllowNone;
            }
        }

        /// <summary>
        /// Gets a value indicating whether iSCSI protocol is enabled
        /// </summary>
        public bool IsISCSIEnabled
        {
            get
            {
                // iSCSI excludes file protocols: it is offered only while CIFS, NFS and None are
                // all off.
                return this.Lif.LIFRole == LIF.LIFRoleType.data &&
                this.Lif.Port as PhysicalBlockPort == null &&
                !this.AllowCifsProtocol && !this.AllowNfsProtocol && !this.AllowNone;
            }
        }

        /// <summary>
        /// Gets a value indicating whether Flex Cache protocol is enabled
        /// </summary>
        public bool IsFlexCacheEnabled
        {
            get
            {
                return this.Lif.LIFRole == LIF.LIFRoleType.data &&
                this.Lif.Port as PhysicalBlockPort == null &&
                !this.AllowIscsiProtocol && !this.AllowNone;
            }
        }

        /// <summary>
        /// Gets a value indicating whether NFS protocol is enabled
        /// </summary>
        public bool IsNFSEnabled
        {
            get
            {
                return this.Lif.LIFRole == LIF.LIFRoleType.data &&
                this.Lif.Port as PhysicalBlockPort == null &&
                !this.AllowIscsiProtocol && !this.AllowNone;
            }
        }

        /// <summary>
        /// Gets a value indicating whether FCP protocol is enabled
        /// </summary>
        public bool IsFCPEnabled
        {
            get
            {
                // FCP is the only protocol offered on a PhysicalBlockPort, and only for the Data
                // role.
                return this.Lif.LIFRole == LIF.LIFRoleType.data &&
                this.Lif.Port as PhysicalBlockPort != null;
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether none protocol is enabled
        /// </summary>
        public bool IsNoneEnabled
        {
            get
            {
                // None is offered only while no CIFS, NFS or iSCSI choice is set; FlexCache and
                // FCP do not block it.
                return this.Lif.LIFRole == LIF.LIFRoleType.data &&
                this.Lif.Port as PhysicalBlockPort == null &&
                !this.AllowCifsProtocol && !this.AllowNfsProtocol && !this.AllowIscsiProtocol;
            }
        }

        #endregion

        /// <summary>
        /// Reset all data protocols
        /// </summary>
        private void ResetDataProtocols()
        {
            this.AllowCifsProtocol = false;
            this.AllowIscsiProtocol = false;
            this.AllowFlexCacheProtocol = false;
            this.AllowFcpProtocol = false;
            this.AllowNfsProtocol = false;
            this.AllowNone = false;
        }

        #region IWeakEventListener Members

        /// <summary>
        /// Handles property changed events
        /// </summary>
        /// <param name="managerType">Event manager type</param>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Event args</param>
        /// <returns>Return true if event handled</returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            PropertyChangedEventArgs args = e as PropertyChangedEventArgs;

            // Changes marked as safe to ignore for undo are skipped; any other LIF change,
            // including undo and redo, refreshes all role and protocol bindings because the
            // handler cannot tell which one changed.
            if (args != null && !args.IsSafeToIgnoreForUndo())
            {
                this.OnPropertyChanged("Controller");
                this.OnPropertyChanged("IsDataRole");
                this.OnPropertyChanged("IsClusterRole");
                this.OnPropertyChanged("IsNodeMgmtRole");
                this.OnPropertyChanged("IsClusterMgmtRole");
                this.OnPropertyChanged("IsInterClusterRole");
                this.OnPropertyChanged("AllowCifsProtocol");
                this.OnPropertyChanged("AllowFlexCacheProtocol");
                this.OnPropertyChanged("AllowNfsProtocol");
                this.OnPropertyChanged("AllowFcpProtocol");
                this.OnPropertyChanged("AllowIscsiProtocol");
                this.OnPropertyChanged("AllowNone");
            }

            // True is returned for every event, including ones not handled, so the weak event
            // manager never reports an unhandled event.
            return true;
        }

        #endregion
    }
}
