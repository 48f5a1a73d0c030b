/*
 * Feeds the details view of an initiator group with OS type names taken from an enum and the port
 * sets the group could use. A weak listener on the group's Protocol property raises a change
 * notice for Portsets so bindings re-read the filtered list. Being weak, the subscription does not
 * keep this view model alive through the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public partial class IGroupDetailsViewModel : IWeakEventListener
    {
        public IGroupDetailsViewModel(Model.Things.IGroup igroup)
        {
            IGroup = igroup;
            // The direct cast requires the group to implement INotifyPropertyChanged, or
            // construction throws.
            PropertyChangedEventManager.AddListener((INotifyPropertyChanged)IGroup, this, "Protocol");
        }

        [AutoNotifyPropertyChanged]
        public IGroup IGroup { get; private set; }

        public IEnumerable<string> OSTypes
        {
            get
            {
                return Enum.GetNames(typeof(ViewModelSupport.IGroupOSTypes));
            }
        }

        public IEnumerable<Portset> Portsets
        {
            get 
            {
                // C-mode is only used when a cluster exists; otherwise the controller's own port
                // sets are taken.
                bool isCMode = IGroup.Controller.StorageSystem.IsCMode && IGroup.Controller.StorageSystem.Cluster != null;
                IEnumerable<Portset> portsetList = isCMode ? IGroup.Controller.StorageSystem.Cluster.VServers.SelectMany(v => v.Portsets) :
                    IGroup.Controller.Portsets;
                // Recomputed on every read: a port set is kept if its type has the Mixed flag or
                // its type name equals the group's Protocol ignoring case, and it has at least one
                // LIF mapping in C-mode or one port mapping otherwise.
                return portsetList.Where(portset => ((portset.Type.HasFlag(PortsetType.Mixed)) ||
                        string.Compare(IGroup.Protocol, portset.Type.ToString(), true) == 0) && (isCMode
                        ? portset.LifMappings.Count > 0 : portset.PortMappings.Count > 0));
            }
        }

        /// <summary>
        /// Any Protocol change refreshes Portsets; returning true tells the manager the event was
        /// handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Portsets");
            return true;
        }
    }
}
