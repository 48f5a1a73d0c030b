using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Extends the stack to provide Cluster specific functionality for the extendable Stack model component.
    /// </summary>
    public static class ExtendsStack
    {
        /// <summary>
        /// Find the Bridges being used by the Stack
        /// </summary>
        public static IEnumerable<Bridge> FindBridgeUsedByStack(this Stack stack)
        {
            // Null mappings are skipped; a bridge used by several mappings appears once per
            // mapping.
            return stack.AllChannelMappings.Values.Where(p => p?.Controller is Bridge)
                .Select(p => (Bridge) p.Controller);
        }

        /// <summary>
        /// Determine if the Stack is connected to a Bridge.
        /// </summary>
        public static bool IsStackAttachedToBridge(this Stack stack)
        {
            return stack.AllChannelMappings.Values.Any(p => p?.Controller is Bridge);
        }

        /// <summary>
        /// Gets the location (site) of this Stack by looking at its components.
        /// </summary>
        public static Site GetSite(this Stack stack)
        {
            // Shelves take priority: the lowest-numbered shelf's site stands for the stack.
            if(stack.Shelves.Count > 0)
            {
                return stack.Shelves.OrderBy(s => s.Number).First().Site;
            }

            if (stack.StorageSystem != null && stack.StorageSystem.Controllers.Count > 0)
            {
                // With no shelves, the first controller's site is used; without a storage system
                // or controllers the result is null.
                return stack.StorageSystem.Controllers.First().Site;
            }
            return null;
        }
    }
}
