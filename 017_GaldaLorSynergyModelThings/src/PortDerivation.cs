/*
 * Links a derived network port to the base port it is built on. Construction gives whichever port
 * lacks a Model the other port's Model, gives this link the base port's Model, and tells the base
 * port that its derived ports changed. Delete removes the link, deletes the derived port once it
 * reports no base ports, and notifies the base port again.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
[Serializable]
public class PortDerivation : BelongsToScenario
{
    private readonly IDerivableNetworkPort basePort;
    private readonly IDerivedNetworkPort derivedPort;

    public PortDerivation(IDerivableNetworkPort basePort, IDerivedNetworkPort derivedPort)
        : base()
    {
        this.basePort = basePort;
        this.derivedPort = derivedPort;
        PropagateModel();
        this.basePort.NotifyPropertyChangeForDerivedPortsProperty();
    }

    public IDerivableNetworkPort BasePort { get { return basePort; } }
    public IDerivedNetworkPort DerivedPort { get { return derivedPort; } }

    void PropagateModel()
    {
        // Both ports must be BelongsToScenario instances, or these casts throw
        // InvalidCastException.
        BelongsToScenario basePortBFromS = (BelongsToScenario)basePort;
        BelongsToScenario derivedPortBFromS = (BelongsToScenario)derivedPort;
        if (basePortBFromS.Model == null)
            basePortBFromS.Model = derivedPortBFromS.Model;
        if (derivedPortBFromS.Model == null)
            derivedPortBFromS.Model = basePortBFromS.Model;
        Model = basePortBFromS.Model;
    }

    public override void Delete()
    {
        base.Delete();
        // If the derived port has no base ports left at this point, it is deleted as well.
        if (derivedPort.BasePorts.Count() == 0)
            ((BelongsToScenario)derivedPort).Delete();
        basePort.NotifyPropertyChangeForDerivedPortsProperty();
    }
}
}
