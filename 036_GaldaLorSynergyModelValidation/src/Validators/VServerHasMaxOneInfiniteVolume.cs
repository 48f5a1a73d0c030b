/*
 * Reports an error when the VServer holds two or more infinite volumes, listing their names
 * separated by commas. Having none gives only a debug note, and exactly one passes silently.
 */
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VServerHasMaxOneInfiniteVolume : ValidatesSpecificProperty<VServer, INotifiableCollection<Volume>>
    {
        public override string PropertyName
        {
            get { return "Volumes"; }
        }

        protected override void ValidateProperty(INotifiableCollection<Volume> volumes)
        {
            // The counts read CurrentPart.Volumes rather than the parameter. This is a deferred
            // query, so each Count() and the name join enumerate it again.
            var infiniteVolumes= CurrentPart.Volumes.Where(v => v is InfiniteVolume);
            if (infiniteVolumes.Count() == 0)
            {
                Add.Debug("no infinite volume in vserver. skip validation");
                return;
            }

            if (infiniteVolumes.Count() > 1)
            {
                Add.Error(string.Format("vserver has multiple infinite volumes {0}", string.Join(",", infiniteVolumes.Select(v => v.Name))));
            }
        }
    }
}
