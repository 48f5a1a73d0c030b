using System.Collections.Generic;
using System.Windows.Media;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// SPRINT58 External shelves have either external shelf and external drive, or external shelf and internal drive.  The latter case is a shelf with an internal drive
    /// pool greater than 0.  They need not be disjoint, but we treat them as though they are.  This makes it a little more convoluted to determine which shelf group
    /// a shelf belongs to.
    /// </summary>
    public class ExternalShelfGroup : PhysicalShelfGroup
    {
        #region Construction
        /// <summary>
        /// Pool the group matches on; it may be negative, in which case new drives go to pool 0.
        /// </summary>
        private readonly int pool;
        private readonly string driveName;

        /// <summary>
        /// One group per external shelf name, drive part number and pool combination.
        /// </summary>
        public ExternalShelfGroup(StorageSystem system, string shelfName, string driveName, int pool)
            : base(system, shelfName)
        {
            this.pool = pool;
            this.driveName = driveName;
            DriveCountAdjustmentEnabled = true;
            // External groups allow drive and shelf counts to be adjusted, up to 2000 drives.
            DriveCountMaximum = 2000;
            ShelfCountAdjustmentEnabled = true;
            // Called last here, so initialization sees the pool, drive name and limits already
            // set.
            InitializeObject();
        }

        protected override int GetPoolForNewDrives()
        {
            // Clamps negative pools to 0, e.g. pool -1 gives 0, while matching still compares
            // against the unclamped value.
            return pool < 0 ? 0 : pool;
        }

        protected override Color GetBorderColor()
        {
            return GaldaLorColors.Blue;
        }

        #endregion

        #region Shelf Matching

        // SPRINT58 Careful with this method. For matching a shelf with particular drive model and pool, the drive model and pool must both
        // be considered.  Saying either the drive model or the pool matches is not the same.
        // SPRINT62 For Sprint 62 we no longer need to look at embedded shelf checks, these are now factored out and handled via new virtual functions
        // (IsEmbedded is boolean and doesn't depend on drive type).
        protected override bool ShelfMatchesByDrives(Shelf shelf)
        {
            // Both the drive part number and the pool must match; a shelf with the right drive in
            // another pool belongs to a different group.
            return ShelfMatchesByDrivesModel(shelf) && ShelfMatchesByDrivesPool(shelf);
        }

        protected override bool ShelfMatchesByIsEmbedded(Shelf shelf)
        {
            // Embedded shelves are left to the embedded group, so the two groups never claim the
            // same shelf on this test.
            return !shelf.IsEmbedded;
        }

        private bool ShelfMatchesByDrivesModel(Shelf shelf)
        {
            return shelf.GetEffectiveDrivePartNumber() == driveName;
        }

        private bool ShelfMatchesByDrivesPool(Shelf shelf)
        {
            return shelf.GetEffectivePool() == pool;
        }

        protected override IEnumerable<dynamic> GetPossibleShelfSelections()
        {
            // Offers no selections until the builder and its compatibility information exist.
            return Builder == null || Builder.CompatibilityInformation == null ? Enumerable.Empty<dynamic>() : Builder.CompatibilityInformation.SupportedExternalShelves;
        }

        #endregion
    }
}
