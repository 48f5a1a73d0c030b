/*
 * Offers "Auto" and the ONTAP releases the plug-in supports as the choices for the version option.
 */
using System.ComponentModel;
using System.Linq;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public class StringTypeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var versions = new[] { "Auto" }.Concat(StorEffCompatibilityTracker.SupportedReleases.Select(r => r.Version)).ToArray();
            return new StandardValuesCollection(versions);
        }
    }
}
