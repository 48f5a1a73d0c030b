/*
 * What the user (or the engine's year-three sensing) asks of a site's platform: a release, a model
 * and a shelf class, optionally tied to one site basis. Unset release falls back to the newest
 * release the plug-in supports. It keeps the rows' ids, so it is saved with the engine and finds its
 * rows in the product catalogue again.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class PlatformModelRequest
    {
        private int? requestedReleaseId;
        private int? requestedModelId;

        /// <summary>The site basis this request applies to; null applies to any site.</summary>
        public SiteBasis? SiteBasis { get; set; }

        public ShelfClass ShelfClass { get; set; }

        public OperatingSystemReleaseRow RequestedRelease
        {
            get { return requestedReleaseId == null ? null : LazyDataManagerLoader.DataManager.OperatingSystemRelease.FindByOSId(requestedReleaseId.Value); }
            set { requestedReleaseId = value == null ? (int?)null : value.OSId; }
        }

        public PlatformModelRow RequestedModel
        {
            get { return requestedModelId == null ? null : LazyDataManagerLoader.DataManager.PlatformModel.FindByPlatformModelId(requestedModelId.Value); }
            set { requestedModelId = value == null ? (int?)null : value.PlatformModelId; }
        }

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
