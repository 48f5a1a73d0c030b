using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Stack Name Does Not Clash
    /// </summary>
    public class StackNameDoesNotClash : ValidatesSpecificPropertyForClashing<Stack, string>
    {
        /// <summary>
        /// The error level of the clash
        /// </summary>
        public override Message.Level ClashErrorLevel 
        { 
            // A duplicate stack name is reported only as a warning, not an error.
            get { return Message.Level.Warning; } 
        }

        /// <summary>
        /// The name of the property that this class validates
        /// </summary>
        public override string PropertyName 
        { 
            get { return "Name"; } 
        }

        /// <summary>
        /// Find the objects that might potentially clash
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<Stack> FindPotentiallyClashingParts()
        {
            var system = CurrentPart.StorageSystem;
            // An unnamed stack, or one outside any system, has nothing to compare against and
            // cannot clash.
            if (string.IsNullOrEmpty(CurrentPart.Name) || system == null)
                return Enumerable.Empty<Stack>();
            // Names are compared only within the same storage system, so stacks in different
            // systems may share a name.
            return system.Stacks;
        }
    }
}
