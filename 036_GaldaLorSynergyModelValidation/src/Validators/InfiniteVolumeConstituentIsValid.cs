/*
 * Checks that a volume's infinite-volume fields agree with each other. The constituent role must
 * fit whether a parent infinite volume is set, and a volume flagged as a constituent must hold no
 * shares, exports, LUNs, qtrees or replication relationships. Validate reads the parent and the
 * flag, then hands off to the two role helpers and the relationship helper. Each helper only adds
 * an error and returns, so one volume can collect several errors in one pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeConstituentIsValid : ValidatesSpecificType<Volume>
    {
        protected override void Validate(Volume volume)
        {
            // interestingly, constituent only must reference its parent it8om the parent vice versa. however, seems sensible to have both set as a validation check -- so we're checking both even though it's redundant
            var parent = GetValueAndAddTargets(v => v.InfiniVol);
            var isConstituent = GetValueAndAddTargets(v => v.IsInfiniVolConstituent); 

            // With no parent, the role must be exactly NotConstituent. With a parent, it must be
            // one of the three constituent roles.
            if( parent == null )
            {
                CheckConstituentRoleIs(ConstituentRoleType.NotConstituent);
            }
            else
            {
                // these roles may actually never been seen in cdot 8.3.1 -- but these are allowed values, so accept them until shown otherwise
                CheckConstituentRoleIsIn(new ConstituentRoleType[] { ConstituentRoleType.Data, ConstituentRoleType.OLS, ConstituentRoleType.Namespace });
            }

            // This test uses the flag on its own, apart from the parent test above. A volume that
            // has a parent but whose flag is false skips the relationship checks.
            if( isConstituent )
            {
                // Each relationship collection is read and checked on its own, so a volume holding
                // both shares and LUNs gets one error for each.
                CheckConstituentDoesContainRelationshipTo("CIFSShares", GetValueAndAddTargets(v => v.CIFSShares));
                CheckConstituentDoesContainRelationshipTo("NFSExports", GetValueAndAddTargets(v => v.NFSExports));
                CheckConstituentDoesContainRelationshipTo("Luns", GetValueAndAddTargets(v => v.Luns));
                CheckConstituentDoesContainRelationshipTo("Qtrees", GetValueAndAddTargets(v => v.Qtrees));
                CheckConstituentDoesContainRelationshipTo("SnapshotReplicationRelationships", GetValueAndAddTargets(v => v.SnapshotReplicationRelationships));
            }
        }

        private void CheckConstituentRoleIs(ConstituentRoleType expectedRole)
        {
            var constituentRole = GetValueAndAddTargets(v => v.ConstituentRole);
            if (constituentRole != expectedRole)
            {
                // The message names the expected role through Enum.GetName, for example
                // "constituent role should be NotConstituent", and passes "ConstituentRole" as a
                // second argument.
                this.Add.Error("constituent role should be " + Enum.GetName(typeof(ConstituentRoleType), expectedRole), "ConstituentRole");
            }
        }

        private void CheckConstituentRoleIsIn(ConstituentRoleType[] expectedRoles)
        {
            var constituentRole = GetValueAndAddTargets(v => v.ConstituentRole);
            if (!expectedRoles.Contains(constituentRole))
            {
                // The allowed roles are joined with commas, giving for example "constituent role
                // should be in Data,OLS,Namespace".
                this.Add.Error("constituent role should be in " + string.Join(",", expectedRoles.Select(e => Enum.GetName(typeof(ConstituentRoleType), e))), "ConstituentRole");
            }
        }

        /// <summary>
        /// An empty collection adds nothing. Any element at all adds an error that lists the
        /// elements through their string form.
        /// </summary>
        public void CheckConstituentDoesContainRelationshipTo(string relationshipName, IEnumerable<object> relationships)
        {
            if (relationships.Any())
            {
                this.Add.Error("constituent should not contain any " + relationshipName + " but found " + string.Join(",", relationships));
            }
        }
    }
}
