using GaldaLor.Synergy.Model.Things;
namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// SnapVaultDoesNotHaveSameSourceAndDestination
    /// </summary>
    public class SnapVaultDoesNotHaveSameSourceAndDestination : ValidatesSpecificProperty<SnapVault, ITerminateSnapshotReplicationRelationship>
    {
        /// <summary>
        /// name of the property to validate
        /// </summary>
        public override string PropertyName
        {
            get { return "Destination"; }
        }

        /// <summary>
        /// validates destination value
        /// </summary>
        /// <param name="destination">destination</param>
        protected override void ValidateProperty(ITerminateSnapshotReplicationRelationship destination)
        {
            // Reference comparison: the destination must be the same object as the source, and an
            // unset destination is never an error.
            if (destination == this.CurrentPart.Source && destination != null)
            {
                Add.Error("snapvault relationship points back to itself");
            }
        }

    }
}
