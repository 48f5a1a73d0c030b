/*
 * Removes a Fibre Channel port from the model. On Delete it unplugs every stack's channels from
 * the port, drops its entry from its controller's onboard port configuration, deletes its portset
 * memberships, and only then runs the base deletion.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
[Serializable]
public class PhysicalBlockPort : PhysicalPortBase
{
    public PhysicalBlockPort()
    {
        Type = PortType.FibreChannel;
    }
    public override void Delete()
    {
    	UnplugStacks();
    	RemoveFromPortConfiguration();
        RemoveFromAllPortset();
        base.Delete();
    }
    void UnplugStacks()
    {
        // ToList materialises every stack before any of them is asked to unplug.
        Model.GetAllOf<Stack>().ToList().ForEach(
            stack => stack.UnplugAllChannelsFrom(this));
    }
    void RemoveFromPortConfiguration()
    {
        // Only a Controller has an onboard port configuration; other card holders, or no card at
        // all, skip this step.
        if (Controller is Controller)
        {
            var myControllerConfig = ((Controller)Controller).OnboardPortConfiguration;
            if (myControllerConfig.ContainsKey(Name))
            {
                myControllerConfig.Remove(Name);
            }
        }
    }
    public void RemoveFromAllPortset()
    {
        Model.GetAllOf<PortBelongsToPortset>().Where(p => p.Port == this).DeleteAll();
    }
}}
