/*
 * What the user (or the engine's year-three sensing) asks of a site's platform: a release, a model
 * and a shelf class, optionally tied to one site basis. Unset release falls back to the newest
 * release the plug-in supports.
 */
using System.Linq;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public class PlatformModelRequest
    {
        /// <summary>The site basis this request applies to; null applies to any site.</summary>
        public SiteBasis? SiteBasis { get; set; }

        public ShelfClass ShelfClass { get; set; }

        public OperatingSystemReleaseRow RequestedRelease { get; set; }

        public PlatformModelRow RequestedModel { get; set; }

        /// <summary>The requested release, else the newest release supported by the plug-in.</summary>
        public OperatingSystemReleaseRow EffectiveRelease
        {
            get { return RequestedRelease ?? StorEffCompatibilityTracker.SupportedReleases.First(); }
        }

        /// <summary>The binding of the requested model with the effective release, when a model is requested.</summary>
        public BoundPlatformOSRow VersionedPlatform
        {
            get
            {
                if (RequestedModel == null || RequestedRelease == null)
                {
                    return null;
                }
                return RequestedModel.GetBoundPlatformOSRows().FirstOrDefault(bp => bp.OperatingSystemReleaseRow == RequestedRelease);
            }
        }
    }
}
