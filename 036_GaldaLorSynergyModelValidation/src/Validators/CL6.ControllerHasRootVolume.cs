/*
 * Counts the volumes in a controller's Volumes collection for which IsRootVolume() is true. When
 * none are, it warns, with a more specific message if a volume named "vol0" exists. More than one
 * is an error, and exactly one passes.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "400DF094-DFE3-487A-A3BB-283BF49FD40B",
        Intent =
            "The user must specify one root volume to generate metadata",
        Remarks =
            "((It is a known issue that the flag can be changed from true to false\n" +
            "but me must refrain from changing it without it being rectified))"
        )]
    public class ControllerHasRootVolume : ValidatesSpecificProperty<Controller, INotifiableCollection<Volume>>
    {
        public override string PropertyName { get { return "Volumes"; } }

        protected override void ValidateProperty(INotifiableCollection<Volume> value)
        {
            if (value.Where(v => v.IsRootVolume()).Count() == 0)
            {
                // Exact, case-sensitive name comparison, so "VOL0" gives the generic warning.
                if (value.Where(v => v.Name == "vol0").Any())
                {
                    Add.Warning("vol0 is created but not set to root volume");
                }
                else
                {
                    Add.Warning("root volume is not configured");
                }
            }
            else if (value.Where(v => v.IsRootVolume()).Count() > 1)
            {
                Add.Error("more than one root volume is configured as root");
            }
        }
    }
}
