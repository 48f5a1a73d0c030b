/*
 * Reports an error when a CIFS share has no volume; a share with any non-null volume passes, and
 * ToString gives the text shown for this check.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class CifsShareBelongsToVolume : ValidatesSpecificProperty<CIFSShare, Volume>
    {
        public override string PropertyName { get { return "Volume"; } }
        

        protected override void ValidateProperty(Volume volume)
        {
            if (volume == null)
            {
                Add.Error("CIFS share does not belong to volume");
            }
        }

        public override string ToString()
        {
            return "CIFS share belongs to volume";
        }
    }
}
