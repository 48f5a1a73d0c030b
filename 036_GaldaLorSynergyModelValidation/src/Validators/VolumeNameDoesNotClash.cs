/*
 * Checks volume names for duplicates. The scope is the volume's vserver when the volume has no
 * aggregate or controller, or when the system is C-mode with a cluster; otherwise it is every
 * aggregate on the volume's controller. Changes to the name, aggregate or vserver can each change
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VolumeNameDoesNotClash : ValidatesSpecificTypeForClashing<Volume>
    {
        /// <summary>
        /// Properties whose values feed this check: the name and the two properties that pick the
        /// scope.
        /// </summary>
        private static readonly string[] propertyNames = new string[]
        {
            "Name", "Aggregate", "VServer"
        };

        public override string[] PropertyNames { get { return propertyNames; } }

        private bool IsVServerScoped()
        {
            // NOTE: root volume is contained in aggregate, but we want to 
            // check the vserver for scoping in case this volume is the root 
            // volume.
            return CurrentPart.Aggregate == null || Controller == null ||
                (Controller.StorageSystem != null && Controller.StorageSystem.IsCMode && Controller.StorageSystem.Cluster != null);
        }

        protected override IEnumerable<Volume> FindPotentiallyClashingParts()
        {
            if (IsVServerScoped())
                return FindVolumesInLocalVServer();

            return FindLocalVolumesInController();
        }

        private IEnumerable<Volume> FindVolumesInLocalVServer()
        {
            // A volume with no vserver has no candidates.
            if (CurrentPart.VServer == null)
                return Enumerable.Empty<Volume>();

            return CurrentPart.VServer.Volumes;
        }

        private IEnumerable<Volume> FindLocalVolumesInController()
        {
            // Reached only when IsVServerScoped is false, which guarantees both Aggregate and
            // Controller are set.
            return Controller.Aggregates.SelectMany(a => a.Volumes);
        }

        private Controller Controller
        {
            get
            {
                return CurrentPart.Aggregate.Controller;
            }
        }

        /// <summary>
        /// Only names are compared; two null names count as a match.
        /// </summary>
        protected override bool PartValuesMatchOurValues(Volume other)
        {
            var ourValue = CurrentPart.Name;
            var theirValue = GetOurPropertyFrom(other);

            return (theirValue == null && ourValue == null)
                || (theirValue != null && theirValue.Equals(ourValue));
        }

        protected string GetOurPropertyFrom(Volume part)
        {
            return part.Name;
        }

        protected override string GetClashErrorText()
        {
            // The message follows the same scoping decision as the candidate search.
            if (!IsVServerScoped())
                return "duplicate volume name in same controller";
            return "duplicate volume name in same vserver";
        }
    }
}
