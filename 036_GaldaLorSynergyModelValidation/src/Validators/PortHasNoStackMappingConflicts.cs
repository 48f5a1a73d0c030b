/*
 * Checks that a block port is mapped to at most one stack channel, and that a single mapping goes
 * to a stack in the port's own storage system. It scans every stack in the model for channel
 * mappings to this exact port object. It asks to be rerun whenever any stack changes, since the
 * mappings live on the stacks rather than on the port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class PortHasNoStackMappingConflicts : ValidatesSpecificType<PhysicalBlockPort>, INeedManualControlOverRevalidation
    {
        protected override void Validate(PhysicalBlockPort part)
        {
            // Each stack's channel-to-port pairs are flattened together with their stack, then
            // kept only where the port is this same object, so a different port object with equal
            // values is not counted.
            var mappings = CurrentPart.Model
                .OfType<Stack>()
                .SelectMany(stack =>
                {
                    return stack.AllChannelMappings.Select(pair => new { Stack = stack, Channel = pair.Key, Port = pair.Value });
                })
                .Where(tup => ReferenceEquals(tup.Port, part))
                .ToList();
	        var mappingsCount = mappings.Count();
	        switch (mappingsCount)
	        {
		        case 0:
			        Add.Debug("port has no stack mappings");
			        break;
		        case 1:
					var controller = part.Controller;
					var port1StSystem = GetSystemOfController(controller);
					
					Message message;
			        // A controller type not handled by GetSystemOfController yields null, which
			        // differs from any stack that has a storage system and so gives the fatal
			        // message.
			        if (port1StSystem != mappings.First().Stack.StorageSystem)
					{
						message = new Message(null, Message.Level.Fatal, "port is mapped to stack in other storage system");
					}
					else
					{
						Add.Debug("port is mapped to stack in this system");
						message = new Message(this, Message.Level.Success, "port mapping has no conflicts");
					}
			        message = message.WithTarget(CurrentPart).WithTarget(mappings.First().Stack, mappings.First().Channel);
			        AddMessage(message);
			        break;
		        default:
			        var highlights = new Message(this, Message.Level.Fatal, "port has multiple stack mappings").WithTarget(CurrentPart);
			        foreach (var stack in mappings)
			        {
				        highlights = highlights.WithTarget(stack.Stack, stack.Channel);
			        }
			        AddMessage(highlights);
			        break;
			}
        }

	    protected override void DeclareSuccess()
	    {
		    // Success is only declared for ports whose type includes MayBeInitiator; other ports
		    // skip the base success declaration.
		    if (CurrentPart.Type.HasFlag(PortType.MayBeInitiator))
		    {
			    base.DeclareSuccess();
		    }
		}

		bool INeedManualControlOverRevalidation.ReValidateAllMyTargetsBecauseOfAChangeTo(object part, string propertyName)
        {
			return part is Stack;
        }

        private StorageSystem GetSystemOfController(IHaveCards controller)
        {
            if(controller is Controller)
                return (controller as Controller).StorageSystem;
            if(controller is Switch)
                return (controller as Switch).StorageSystem;
            if(controller is Bridge)
                return (controller as Bridge).StorageSystem;
            return null;
        }
    }
}
