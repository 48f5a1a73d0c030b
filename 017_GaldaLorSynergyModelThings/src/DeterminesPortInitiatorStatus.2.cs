using GaldaLor.Synergy.CommonMath;
using System;

namespace GaldaLor.Synergy.Model.Things
{
    public static class DeterminesPortInitiatorStatus
    {
        /// <summary>
        /// Determines if a port is currently configured as an initiator
        /// </summary>
        /// <param name="port"> The port to determine if it is currently
        /// configured as an initiator </param>
        /// <returns> True when the port is currently configured as an initiator </returns>
        public static bool IsCurrentlyConfiguredAsAnInitiator(this IPort port)
        {
            // A port on any other kind of controller is never an initiator.
            if (port.Controller is Controller)
            {
                Controller controller = port.Controller as Controller;

                // Only onboard FC ports can be configured as initiators
                if (port.Type.HasFlag(PortType.TargetStorage) == false)
                {
                    return false;
                }

                // An onboard port with no configuration entry counts as an initiator; otherwise
                // only the values "OUT" and "Initiator" do, and the match is case-sensitive.
                return controller.OnboardPortConfiguration.ContainsKey(port.Name) == false || 
                    (controller.OnboardPortConfiguration[port.Name] == "OUT" || controller.OnboardPortConfiguration[port.Name] == "Initiator");
            }
            return false;
        }

    }
}
