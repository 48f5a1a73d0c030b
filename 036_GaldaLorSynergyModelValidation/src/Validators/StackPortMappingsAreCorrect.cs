/*
 * Checks a stack's channel-to-port mappings, held in a dictionary keyed by the four channel names.
 * ValidateProperty stores the dictionary in a field, skips bridge-attached stacks, then takes one
 * of two paths. Fabric MetroCluster systems get an IN port-name check and checks that the mapped
 * ports' owners are switches of the same storage system and site. Other systems get
 * missing-mapping, controller-diversity, cross-channel and port-name checks, plus checks that the
 * ports sit on the system's own controllers. Every helper reads the field, so it must be set
 * before any helper runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class StackPortMappingsAreCorrect : ValidatesSpecificProperty<Stack, Dictionary<string, PhysicalBlockPort>>
    {
        /// <summary>
        /// Set at the start of each ValidateProperty call and indexed by the helpers with the
        /// channel constants, so the dictionary needs all four keys or the indexer throws.
        /// </summary>
        private Dictionary<string, PhysicalBlockPort> cachedMappings;
        private const string ChannelAIn = "ChannelAIn";
        private const string ChannelAOut = "ChannelAOut";
        private const string ChannelBIn = "ChannelBIn";
        private const string ChannelBOut = "ChannelBOut";

        public override string PropertyName { get { return "AllChannelMappings"; } }

        protected override void ValidateProperty(Dictionary<string, PhysicalBlockPort> mappings)
        {
                cachedMappings = mappings;

                Stack stack = CurrentPart;

                // A stack attached to a bridge ends validation here with no messages.
                if (stack.IsStackAttachedToBridge())
                    return;

                //checks for FMC system stack mappings
                if(stack.StorageSystem.IsFabricMetroCluster())
                {
                    CheckForFMCSystemStackModuleMapping(stack);
                    return;
                }

                //checks for non FMC system stack module mapping
                CheckForNonFMCSystemStackModuleMapping(stack);
        }

        private void CheckForNonFMCSystemStackModuleMapping(Stack stack)
        {
            // Only the A channel's mappings are checked here; the B channel is checked below, and
            // only when the system has more than one controller.
            CheckForInAndOutMappings("A", ChannelAIn, ChannelAOut);

            // In and out of one channel must land on different controllers, while A-in must share
            // a controller with B-out and B-in with A-out. Example: A-in and B-out on controller
            // 1, B-in and A-out on controller 2 passes all four checks.
            CheckForControllerDiversity(ChannelAIn, ChannelAOut);
            CheckForControllerDiversity(ChannelBIn, ChannelBOut);

            CheckForControllerMismatch(ChannelAIn, ChannelBOut);
            CheckForControllerMismatch(ChannelBIn, ChannelAOut);

            if (stack.StorageSystem.Controllers.Count > 1)
            {
                CheckForInAndOutMappings("B", ChannelBIn, ChannelBOut);

                CheckForPortNameMatch("IN", ChannelAIn, ChannelBIn);
                CheckForPortNameMatch("OUT", ChannelAOut, ChannelBOut);
            }

            // Deferred query of the distinct controllers owning a mapped port; null mappings are
            // skipped, and each Count below runs it again.
            var cachedMappingsControllers = cachedMappings
                            .Select(pair => pair.Value)
                            .Where(port => port != null)
                            .Select(port => port.Controller)
                            .Distinct();

            // Any owner outside this storage system is fatal; otherwise fewer distinct owners than
            // system controllers is an error, e.g. two controllers with every port on one gives 1
            // < 2.
            if (cachedMappingsControllers.Where(c => !((IEnumerable<IHaveCards>)stack.StorageSystem.Controllers).Contains(c)).Count() > 0)
                Add.Fatal("stack connected to controllers in foreign storage system");
            else if (cachedMappingsControllers.Count() < stack.StorageSystem.Controllers.Count)
                Add.Error("stack is not connected to both controllers");
        }

        private void CheckForFMCSystemStackModuleMapping(Stack stack)
        {
            CheckForPortNameMatch("IN", ChannelAIn, ChannelBIn);

            var cachedMappingsSwitches = cachedMappings
                            .Select(pair => pair.Value)
                            .Where(port => port != null)
                            .Select(port => port.Controller)
                            .Distinct();

            if (cachedMappingsSwitches.Where(c => !((IEnumerable<IHaveCards>)stack.StorageSystem.Switches).Contains(c)).Count() > 0)
                Add.Fatal("stack connected to switches in foreign storage system");
            else if (cachedMappingsSwitches.Count() < 2)
                Add.Error("stack is not connected to both switches");
            else if (cachedMappingsSwitches.Where(s => (stack.Shelves.Any() && (((Switch)s).Site != stack.Shelves.First().Site))).Any())
                Add.Error("stack connected to switch not on the same site");
            return;

        }

        private void CheckForPortNameMatch(string direction, string aprop, string bprop)
        {
            var errorMsg = "stack's A and B channels don't match ports on " + direction;

            var afcPort = cachedMappings[aprop];
            var bfcPort = cachedMappings[bprop];

            if (afcPort == null || bfcPort == null)
                return;

            // A missing mapping on either side returns before this, so only two present ports with
            // different names raise the warning, targeting both channels.
            if (afcPort.Name != bfcPort.Name)
                AddMessage(new Message(this, Message.Level.Warning, errorMsg).WithTarget(CurrentPart, aprop).WithTarget(CurrentPart, bprop));
        }

        private void CheckForInAndOutMappings(string channel, string inprop, string outprop)
        {
            var inMapping = cachedMappings[inprop];
            // Messages come only for the A-channel keys, so a call with the B keys adds nothing; a
            // missing OUT mapping warns only when the system has two controllers.
            if (inMapping == null && inprop.Equals(ChannelAIn))
            {
                Add.Error("stack channel " + channel + " has no IN port mapping", inprop);
                return;
            }

            var outMapping = cachedMappings[outprop];
            if (outMapping == null && outprop.Equals(ChannelAOut) && CurrentPart.StorageSystem.HasTwoControllers)
            {
                Add.Warning("stack channel " + channel + " has no OUT port mapping for MPHA", outprop);
                return;
            }
                
        }

        private void CheckForControllerMismatch(string inprop, string outprop)
        {
            var inMapping = cachedMappings[inprop];
            var outMapping = cachedMappings[outprop];

            if (inMapping == null || outMapping == null)
                return;

            if (inMapping.Controller != outMapping.Controller)
                AddMessage(new Message(this, Message.Level.Error, "stack inter-channel controller mismatch").WithTarget(CurrentPart, inprop).WithTarget(CurrentPart, outprop));
        }

        private void CheckForControllerDiversity(string inprop, string outprop)
        {
            var inMapping = cachedMappings[inprop];
            var outMapping = cachedMappings[outprop];

            if (inMapping == null || outMapping == null)
                return;

            if (inMapping.Controller == outMapping.Controller)
                AddMessage(new Message(this, Message.Level.Error, "stack channel controller undiversified").WithTarget(CurrentPart, inprop).WithTarget(CurrentPart, outprop));
        }  
    }
}
