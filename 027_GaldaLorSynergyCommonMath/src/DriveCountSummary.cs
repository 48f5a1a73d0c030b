namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    /// Per-category drive tally for a storage configuration. Data and parity counts are set only
    /// through the constructor or SetDataAndParityCounts; every other count is freely settable.
    /// </summary>
    public class DriveCountSummary
    {
        public DriveCountSummary(int dataCount, int parityCount)
        {
            SetDataAndParityCounts(dataCount, parityCount);
        }

        /// <summary> The count of drives that serve as storage policy spares. </summary>
        public int PolicyBasedSpareCount { get; set; }

        /// <summary> The count of drives that serve as volume group spares. </summary>
        public int VolumeGroupSpareCount { get; set; }

        /// <summary> The count of extra drives that are added to account for shelf-quantity rounding when using a user-dictated raid size. </summary>
        public int ShelfRoundingSpareCount { get; set; }

        /// <summary> The count of drives that are not held by raid groups. </summary>
        public int DedicatedCount { get; set; }

        /// <summary> The count of drives that are scrubbed to match the contents of their raid partner. Mirroring is also known as RAID1. </summary>
        public int MirrorCount { get; set; }

        /// <summary>
        /// Parity drives held by raid groups; set together with DataCount.
        /// </summary>
        public int ParityCount { get; private set; }

        public int DataCount { get; private set; }

        /// <summary> The count of drives that are used for caching at the data level. </summary>
        public int CacheDataCount { get; set; }

        /// <summary> The count of drives that are used for caching at the parity level. </summary>
        public int CacheParityCount { get; set; }

        /// <summary>
        /// Sum of every category, including mirror and volume group spares. Example: data 10,
        /// parity 2, policy spare 1 gives 13.
        /// </summary>
        public int TotalCount
        {
            get { return PolicyBasedSpareCount + VolumeGroupSpareCount + ShelfRoundingSpareCount + DedicatedCount + ParityCount + DataCount + MirrorCount + CacheDataCount + CacheParityCount; }
        }

        /// <summary>
        /// Counts policy and shelf-rounding spares only; volume group spares are left out of this
        /// total.
        /// </summary>
        public int TotalSpareCount
        {
            get { return PolicyBasedSpareCount + ShelfRoundingSpareCount; }
        }

        /// <summary>
        /// Drives in active use: data, parity, dedicated and cache. Spares and mirror drives are
        /// excluded.
        /// </summary>
        public int LiveCount
        {
            get { return ParityCount + DataCount + DedicatedCount + CacheDataCount + CacheParityCount; }
        }

        public void SetDataAndParityCounts(int dataCount, int parityCount)
        {
            DataCount = dataCount;
            ParityCount = parityCount;
        }

        public override string ToString()
        {
            return string.Format("data={0}, parity={1}, mirror={2}, dedicated={3}, policyspare={4}, volumegroupspare={5}, spare={6}, cachedata={7}, cacheParity={8}; total={9}", DataCount, ParityCount, MirrorCount, DedicatedCount, PolicyBasedSpareCount, VolumeGroupSpareCount, ShelfRoundingSpareCount, CacheDataCount, CacheParityCount, TotalCount);
        }


        /// <summary>
        /// Value equality across all nine counts, so two summaries built separately compare equal
        /// when every category matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as DriveCountSummary;
            return (other != null)
                && (other.DataCount == DataCount)
                && (other.ParityCount == ParityCount)
                && (other.MirrorCount == MirrorCount)
                && (other.DedicatedCount == DedicatedCount)
                && (other.PolicyBasedSpareCount == PolicyBasedSpareCount)
                && (other.VolumeGroupSpareCount == VolumeGroupSpareCount)
                && (other.ShelfRoundingSpareCount == ShelfRoundingSpareCount)
                && (other.CacheDataCount == CacheDataCount)
                && (other.CacheParityCount == CacheParityCount);
        }


        /// <summary>
        /// XOR of the counts keeps equal summaries hashing alike, but permuted counts collide (data
        /// 2, parity 1 hashes like data 1, parity 2).
        /// </summary>
        public override int GetHashCode()
        {
            return (DataCount)
                   ^ (ParityCount)
                   ^ (MirrorCount)
                   ^ (DedicatedCount)
                   ^ (PolicyBasedSpareCount)
                   ^ (VolumeGroupSpareCount)
                   ^ (ShelfRoundingSpareCount)
                   ^ (CacheDataCount)
                   ^ (CacheParityCount);
        }


        /// <summary>
        /// Adds category by category; neither operand is changed. A null operand throws.
        /// </summary>
        public static DriveCountSummary operator +(DriveCountSummary one, DriveCountSummary other)
        {
            return new DriveCountSummary(one.DataCount + other.DataCount, one.ParityCount + other.ParityCount)
                   {
                       PolicyBasedSpareCount = one.PolicyBasedSpareCount + other.PolicyBasedSpareCount,
                       ShelfRoundingSpareCount = one.ShelfRoundingSpareCount + other.ShelfRoundingSpareCount,
                       DedicatedCount = one.DedicatedCount + other.DedicatedCount,
                       MirrorCount = one.MirrorCount + other.MirrorCount,
                       VolumeGroupSpareCount = one.VolumeGroupSpareCount + other.VolumeGroupSpareCount,
                       CacheDataCount = one.CacheDataCount + other.CacheDataCount,
                       CacheParityCount = one.CacheParityCount + other.CacheParityCount
                   };
        }


        /// <summary>
        /// Scales every category by the same factor, e.g. one group's summary times the group
        /// count. Large counts can overflow int silently.
        /// </summary>
        public static DriveCountSummary operator *(DriveCountSummary one, int scale)
        {
            return new DriveCountSummary(one.DataCount * scale, one.ParityCount * scale)
                   {
                       PolicyBasedSpareCount = one.PolicyBasedSpareCount * scale,
                       ShelfRoundingSpareCount = one.ShelfRoundingSpareCount * scale,
                       DedicatedCount = one.DedicatedCount * scale,
                       MirrorCount = one.MirrorCount * scale,
                       VolumeGroupSpareCount = one.VolumeGroupSpareCount * scale,
                       CacheDataCount = one.CacheDataCount * scale,
                       CacheParityCount = one.CacheParityCount * scale
                   };
        }
    }
}
