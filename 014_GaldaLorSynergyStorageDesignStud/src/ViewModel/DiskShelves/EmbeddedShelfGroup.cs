using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// Groups the system's embedded shelf; drive and shelf counts are fixed, so the maximum is
    /// taken from the shelf model.
    /// </summary>
    public class EmbeddedShelfGroup : PhysicalShelfGroup
    {
        public EmbeddedShelfGroup(StorageSystem system)
            : base(system, GetEmbeddedShelfName(system))
        {
            // Runs before the flags and maximum below are set, so anything it computes sees the
            // base defaults, not these values.
            InitializeObject();
            DriveCountAdjustmentEnabled = false;
            ShelfCountAdjustmentEnabled = false;
            // no disk or aggregate addition here.
            DriveCountMaximum = ShelfModel.TotalDriveCount;
        }

        /// <summary>
        /// Matches on the embedded flag alone, so any shelf with embedded drives joins this group
        /// whatever its part number.
        /// </summary>
        protected override bool ShelfMatchesByDrives(Shelf shelf)
        {
            // SPRINT62 Used to be P/N based, doesn't make sense for embedded.
            // Note that this will match any shelf with embedded drives, even if it's not an embedded shelf.
            return shelf.IsEmbedded;
        }

        protected override bool ShelfMatchesByIsEmbedded(Shelf shelf)
        {
            return shelf.IsEmbedded;
        }

        /// <summary>
        /// Starts from the first observed shelf part, or null when no shelf part is observed.
        /// </summary>
        protected override dynamic GetInitialShelfSelection()
        {
            return GetObservedShelfParts().FirstOrDefault();
        }

        protected override IEnumerable<dynamic> GetPossibleShelfSelections()
        {
            // Only one selection is offered: the supported embedded shelf from the builder's
            // compatibility information.
            yield return Builder.CompatibilityInformation.SupportedEmbeddedShelf;
        }

        /// <summary>
        /// Name lookup order: the embedded shelf's known model, then the first row of the bound
        /// platform, then the literal "unknown".
        /// </summary>
        private static string GetEmbeddedShelfName(StorageSystem system)
        {
            Shelf embedded = system.GetEmbeddedShelf();
            if (embedded != null && embedded.ShelfModelIfKnown != null)
            {
                return embedded.ShelfModelIfKnown.ShelfName;
            }

            if (system.BoundPlatformIfKnown != null)
            {
                // SPRINT64 Use bound platform's shelf name if we don't know the embedded shelf by any other means.  This can happen in the External
                // Platform Drawer roundtrip case.
                BoundPlatformOSShelfRow shelfRow = system.BoundPlatformIfKnown.GetBoundPlatformOSShelfRows().FirstOrDefault();
                if (shelfRow != null)
                {
                    return shelfRow.ShelfRow.ShelfName;
                }
            }

            return "unknown";
        }

        protected override Color GetBorderColor()
        {
            return GaldaLorColors.Green;
        }
    }
}
