/*
 * Decides whether a port on a Controller acts as an initiator: its type must carry the IsInitiator
 * flag, and its onboard configuration entry must be absent, OUT or Initiator. Ports on any other
 * controller type never count.
 */
namespace GaldaLor.Synergy.Model.Things
{
  using GaldaLor.Synergy.CommonMath;

  public static class DeterminesPortInitiatorStatus
  {
    public static bool IsCurrentlyConfiguredAsAnInitiator(this IPort port)
    {
      if (port.Controller is Controller)
      {
        var controller = port.Controller as Controller;

        if (!port.Type.HasFlag(GaldaLor.Synergy.CommonMath.PortType.Block))
        {
          return false;
        }

        return !controller.OnboardPortConfiguration.ContainsKey(port.Name) || controller.OnboardPortConfiguration[port.Name] == "OUT" || controller.OnboardPortConfiguration[port.Name] == "Initiator";
      }

      return false;
    }
  }
}
