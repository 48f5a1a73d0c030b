using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts
{
    /// <summary>
    /// View model used for "Host" editing
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class HostDetailsViewModel : EditorViewModelBase
    {
        #region fields/constructor
        readonly Host host;
        readonly IEnumerable<Host> virtualizationHosts;
        readonly ScenarioModel scenarioModel;
        bool isParentHostEnabled;
        Initiator iSCSI;

        public HostDetailsViewModel(Host host, ScenarioModel scenarioModel)
        {
            ObjectTitle = "Host Details";
            EditingObject = this.host = host;
            this.scenarioModel = scenarioModel;
            // A deferred query that re-runs on every enumeration, so it reflects later changes to
            // scenario hosts, types and operating systems. The edited host is excluded so it
            // cannot be chosen as its own parent.
            virtualizationHosts = scenarioModel.Hosts.Where(h => h.IsVirtualizationOperatingSystem() && h.Type == Host.HostType.PHYSICAL && !h.Equals(this.host));

            IsParentHostEnabled = (this.host.Type == Host.HostType.VIRTUAL);
            // SingleOrDefault gives null when the host has no "iscsi" initiator and throws if it
            // has more than one. The protocol comparison is case-sensitive.
            ISCSI = this.host.Initiators.Where(initiator => initiator.Protocol == "iscsi").SingleOrDefault();

            // Any change on the host raises refreshes for the dependent view properties.
            host.PropertyChanged += OnHostPropertyChange;
        }
        #endregion

        /// <summary>
        /// Gets selected host object
        /// </summary>
        public Host Host
        {
            get { return host; }
        }

        /// <summary>
        /// Gets the other hosts in the project
        /// </summary>
        public IEnumerable<Host> Hosts
        {
            get { return virtualizationHosts; }
        }

        public IEnumerable<string> SnapDriveVersions
        {
            get
            {
                // Enum.GetNames returns a new array of the names in declaration order on each
                // read.
                return Enum.GetNames(typeof(ViewModelSupport.SnapDrives));
            }
        }

        public IEnumerable<string> SnapManagers
        {
            get
            {
                return Enum.GetNames(typeof(ViewModelSupport.SnapManagers));
            }
        }

        public IEnumerable<string> OSTypes
        {
            get
            {
                return Enum.GetNames(typeof(Host.OperatingSystemType));
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether is physical host
        /// </summary>
        public bool PhysicalHost
        {
            get { return host.Type == Host.HostType.PHYSICAL; }
            set
            {
                // Only true is acted on. PhysicalHost and VirtualHost work as a pair, and the
                // other setter performs the switch.
                if (value == true)
                {
                    host.Type = Host.HostType.PHYSICAL;
                    IsParentHostEnabled = false;
                    // A physical host runs on nothing, so any previous parent is cleared.
                    ParentHost = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is virtual host
        /// </summary>
        public bool VirtualHost
        {
            get { return host.Type == Host.HostType.VIRTUAL; }
            set
            {
                if (value == true)
                {
                    host.Type = Host.HostType.VIRTUAL;
                    // Clearing ParentHost on each child may alter VirtualHosts, so the loop below
                    // iterates over a copy made by ToList.
                    IsParentHostEnabled = true;

                    // Detach the virtual hosts running on this host
                    host.VirtualHosts.ToList().ForEach(h =>
                        {
                            h.ParentHost = null;
                        });
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the parent host can be chosen
        /// </summary>
        public bool IsParentHostEnabled
        {
            get { return isParentHostEnabled; }
            // Raised by hand: the unwoven aspect announces nothing, and the parent host box follows it.
            set { isParentHostEnabled = value; OnPropertyChanged("IsParentHostEnabled"); }
        }

        public bool IsVirtualHostEnabled
        {
            get
            {
                // Reading this property changes the model. When the host's OS is not a
                // virtualization OS, every virtual host placed on it is detached before the result
                // is returned.
                bool isPhysicalVirtualOS = host.IsVirtualizationOperatingSystem();
                if (!isPhysicalVirtualOS)
                {
                    host.VirtualHosts.ToList().ForEach((h) =>
                    {
                        h.ParentHost = null;
                    });

                }

                return !isPhysicalVirtualOS;
            }

        }

        /// <summary>
        /// Gets or sets host physically on top of
        /// </summary>
        public Host ParentHost
        {
            get { return host.ParentHost; }
            set { host.ParentHost = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an iSCSI initiator is included
        /// </summary>
        public bool IncludeInitiator
        {
            get { return ISCSI != null; }
            set
            {
                if (value == true)
                {
                    // Only the owning host is set on the new initiator. Its protocol is left at
                    // the Initiator default.
                    ISCSI = new Initiator { Host = host };
                }
                else
                {
                    // The initiator is deleted from the model before the reference is dropped, so
                    // it is not left attached to the host.
                    ISCSI.Delete();
                    ISCSI = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the host iSCSI Initiator
        /// </summary>
        public Initiator ISCSI
        {
            get { return iSCSI; }
            // Raised by hand, so the initiator fields follow the IncludeInitiator box.
            private set { iSCSI = value; OnPropertyChanged("ISCSI"); }
        }

        public bool IsSnapDriveIstalled
        {
            get
            {
                // Both null and an empty string count as not installed.
                if ((host.SnapDriveInstalled != null) && (host.SnapDriveInstalled != string.Empty))
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsSnapManagerInstalled
        {
            get
            {
                if ((host.SnapManagerInstalled != null) && (host.SnapManagerInstalled != string.Empty))
                {
                    return true;
                }

                return false;
            }
        }

        /// <inheritdoc/>
        public override UserControl CreateView()
        {
            return new HostDetailsView();
        }

        /// <summary>
        /// Raises change notifications for the dependent properties when the host changes;
        /// a change of the OS property also refreshes IsVirtualHostEnabled.
        /// </summary>
        /// <param name="sender">The host whose property changed</param>
        /// <param name="e">The property that was changed</param>
        private void OnHostPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Only the OS decides whether the host can run virtual hosts, so IsVirtualHostEnabled
            // is refreshed only for OS changes.
            if (e.PropertyName == "OS")
                OnPropertyChanged("IsVirtualHostEnabled");

            OnPropertyChanged("PhysicalHost");
            OnPropertyChanged("ParentHost");
            // Hosts is raised again so bound lists re-run the deferred query after a type or OS
            // change.
            OnPropertyChanged("Hosts");
            OnPropertyChanged("VirtualHost");
            OnPropertyChanged("IsSnapDriveIstalled");
            OnPropertyChanged("IsSnapManagerInstalled");
        }
    }
}
