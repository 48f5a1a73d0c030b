using System.Linq;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Extends the Bridge to provide Cluster specific functionality for the extendable Bridge model component.
    /// </summary>
    public static class ExtendsBridge
    {
        /// <summary>
        /// Is this Bridge attached  to the specified Stack ?
        /// </summary>
        public static bool IsBridgeAttachedToStack(this Bridge bridge, Stack stack)
        {
            // Null channel mappings are skipped; attachment means some mapping's controller is
            // this very bridge instance.
            return stack.AllChannelMappings.Values.Where(p => (p != null && p.Controller == bridge)).Any();
        }

        /// <summary>
        /// Finds the Stack the Bridge is attached to.
        /// </summary>
        public static Stack FindStackBridgeAttachedTo(this Bridge bridge)
        {
            // Searches every Stack in the model, so its cost grows with model size.
            var stacks = bridge.Model.OfType<Stack>().Where(s => IsBridgeAttachedToStack(bridge, s));
            if (!stacks.Any())
                return null;

            // When several stacks use the bridge, the first one in model order is returned.
            return stacks.FirstOrDefault();
        }

        /// <summary>
        ///  Is the Bridge cabled to to the specified controller ?
        /// </summary>
        public static bool IsBridgeCabledToController(this Bridge bridge, IHaveCards controller)
        {
            // Assumes every cable has both ends set; a cable with a null Head or Tail throws here.
            return bridge.Cables.Where(c => c.Head.Controller == controller || c.Tail.Controller == controller).Any();
        }
    }
}
