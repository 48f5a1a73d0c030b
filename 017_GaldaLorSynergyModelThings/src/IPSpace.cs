using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class IPSpace : BelongsToScenario, IWantToRegisterIndexes
    {
        /// <summary>
        /// Not serialized; after deserializing, the index must be declared again before use.
        /// </summary>
        [NonSerialized]
        Lazy<INotifiableCollection<VirtualFiler>> virtualfilers;

        [NonSerialized]
        Lazy<INotifiableCollection<INetworkPort>> ports;
        
        
        public IPSpace()
        {
        }

        public Controller Controller
        {
            get { return controller; }
            set { var originalValue = controller; controller = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Controller", originalValue); }
        }
        private Controller controller;

        public string Name { get; set; }

        public string DefaultRoute { get; set; }

        public string PartnerAddress { get; set; }

        public INotifiableCollection<VirtualFiler> VirtualFilers
        {
            get { return virtualfilers.Value;  }
        }

        public INotifiableCollection<INetworkPort> Ports
        {
            get { return ports.Value; }
        }

        /// <summary>
        /// The collections exist only after this runs; reading VirtualFilers or Ports before it
        /// throws a null reference.
        /// </summary>
        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            virtualfilers = registry.DeclareIndex<VirtualFiler>
                (this, vfiler => vfiler.IPSpace == this);
            ports = registry.DeclareIndex<INetworkPort>
                (this, n => n.IPSpace == this);
        }

        public void Clear()
        {
            // Snapshot with ToList first, because clearing IPSpace removes the item from this
            // index while it is being walked.
            VirtualFilers.ToList().ForEach(vfiler => vfiler.IPSpace = null);
            Ports.ToList().ForEach(p => p.IPSpace = null);
        }

        /// <summary>
        /// Detach members before the base delete so no filer or port is left pointing at a deleted
        /// space.
        /// </summary>
        public override void Delete()
        {
            Clear();
            base.Delete();
        }
    }
}
