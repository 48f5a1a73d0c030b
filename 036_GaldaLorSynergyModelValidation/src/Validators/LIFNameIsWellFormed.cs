/*
 * Checks a LIF name's characters and first letter, skipping cluster management LIFs, for which the
 * debug message records that a name is not required.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class LIFNameIsWellFormed : ValidatesSpecificProperty<LIF, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<LIF>.Name; }
        }

        protected override void ValidateProperty(string name)
        {
            if (ExtendsLIF.IsClusterManagementLif(CurrentPart))
            {
                Add.Debug("cluster management lif name not required");
                return;
            }

            // A null name reaches both this call, which reports "is null", and the warning below.
            // The letter check catches names the identifier pattern allows, such as "1lif" or
            // "_lif".
            name.ValidateONTAPIdentifier(s => Add.Error("lif name "+s));

            if (name == null)
            {
                Add.Warning("lif name unspecified");
            }
            else
            {
                if (!Regex.IsMatch(name, "^[A-Za-z].*", RegexOptions.IgnoreCase))
                {
                    Add.Error("lif name must begin with a letter A-Z.");
                }
            }
        }

	    public override string ToString()
	    {
		    return "lif name is well formed";
	    }
    }

}
