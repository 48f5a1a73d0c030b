using System.Collections.Specialized;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    /// <summary>
    /// View Model for a <see cref="GaldaLor.Synergy.Model.Things.INetworkPort"/> selection in network interface editor.
    /// </summary>
    [AutoNotifyPropertyChangedAttribute]
    public partial class NetworkInterfaceEditorViewModel
    {
        #region Fields

        private readonly INetworkPort networkPort;
        private readonly IPSpace ipspace;
        /// <summary>
        /// Starts from whether the port already belongs to this space and follows the space's port changes.
        /// </summary>
        private bool isChecked;

        #endregion

        #region Constructor

        public NetworkInterfaceEditorViewModel(INetworkPort networkPort, IPSpace ipspace)
        {
            this.networkPort = networkPort;
            this.ipspace = ipspace;
            isChecked = networkPort.IPSpace == ipspace;

            // The row holds the space's ports list only through this subscription, which keeps
            // isChecked in step with the port's current space.
            ipspace.Ports.CollectionChanged += OnPortsCollectionChanged;
        }

        /// <summary>
        /// Handles CollectionChanged on network ports.
        /// </summary>
        private void OnPortsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // If the network port is on this IP Space then set Checked property to true.
            isChecked = networkPort.IPSpace == ipspace;
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsChecked");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsEnabled");
        }
        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return networkPort.Name;
            }
        }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // A port owned by another space is disabled, so a tick or untick from its row is
                // ignored and the other space keeps it.
                if (IsEnabled)
                {
                    isChecked = value;
                    // Clearing the tick detaches the port from every space by writing null, so it
                    // becomes free for any other space's row.
                    networkPort.IPSpace = value ? ipspace : null;
                }
            }
        }

        public bool IsEnabled
        {
            get
            {
                return networkPort.IPSpace == null || networkPort.IPSpace.Equals(ipspace);
            }
        }
        #endregion
    }
}
