/*
 * Supplies the Code Contracts class for IPort, whose members return placeholder defaults and exist
 * only to carry contract declarations. The empty ContractInvariantMethod declares no invariants,
 * and the IsPhysical getter ensures a false result.
 */
using System;
using System.Diagnostics.Contracts;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things {

  [ContractClassFor(typeof (IPort))]
  abstract class IPortContract : IPort {

    void ContractInvariantMethod() {}

    public bool IsPhysical {
      get {
        Contract.Ensures(Contract.Result<bool>() == false);
        return default(bool);
      }
    }

    public string Name {
      get {
        return default(String);
      }
    }

    public PortType Type {
      get {
        return default(PortType);
      }
    }

    public PortRole Role {
      get {
        return PortRole.Unknown;
      }
      set {}
    }

    public IHaveCards Controller {
      get {
        return default(IHaveCards);
      }
    }

    public INotifiableCollection<LIF> LIFs {
      get {
        return default(INotifiableCollection<LIF>);
      }
    }
  }
}
