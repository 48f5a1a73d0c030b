/*
 * Supplies the Code Contracts class for INetworkPort, whose getters return placeholder defaults
 * only to carry declarations. The IsPhysical getter ensures a false result, and the IPort members
 * are implemented explicitly, so this class states contracts for network-port members alone.
 */
using System.Diagnostics.Contracts;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things {

  [ContractClassFor(typeof (INetworkPort))]
  abstract class INetworkPortContract : INetworkPort {

    public LIF7 Configuration {
      get { return null; }
      set {}
    }

    public bool IsPhysical {
      get {
        // Declares that a network port never reports itself as physical; contract tooling checks
        // this postcondition.
        Contract.Ensures(Contract.Result<bool>() == false);
        return default(bool);
      }
    }

    public IPSpace IPSpace {
      get {
        return default(IPSpace);
      }
      set {}
    }

    string IPort.Name {
      get {
        return default(string);
      }
    }

    PortRole IPort.Role {
      get {
        return PortRole.Unknown;
      }
    }

    PortType IPort.Type {
      get {
        return default(PortType);
      }
    }

    IHaveCards IPort.Controller {
      get {
        return default(IHaveCards);
      }
    }

    INotifiableCollection<LIF> IPort.LIFs {
      get {
        return default(INotifiableCollection<LIF>);
      }
    }
  }
}
