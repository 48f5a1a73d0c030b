/*
 * Reports an NFS export whose Volume property is null as an error; any non-null volume passes,
 * with no further check of which volume it is.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class NfsExportBelongsToVolume : ValidatesSpecificProperty<NFSExport, Volume>
    {
        public override string PropertyName
        {
            get { return TheNameOf<NFSExport>.Volume; }
        }

        protected override void ValidateProperty(Volume volume)
        {
            if (volume == null)
            {
                Add.Error("nfsexport does not belong to volume");
            }
        }

    }
}
