/*
 * Represents one site of a given basis and holds the storage pools created for it. Pools are added
 * only through AddNewStoragePool, which names each one from its drive type and the site basis. The
 * pool list is exposed only as a read-only view.
 */
using System.Collections.Generic;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public class Site
    {
        private List<StoragePool> storagePools;

        public Site(SiteBasis basis)
        {
            this.Basis = basis;
            // The display name is derived from the basis once, at construction.
            this.Name = Enums.EnumUtil.stringValueOf(basis);
            this.storagePools = new List<StoragePool>();
        }

        public string Name
        {
            get;
            set;
        }

        public SiteBasis Basis
        {
            get;
            private set;
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<StoragePool> StoragePools
        {
            get
            {
                return new System.Collections.ObjectModel.ReadOnlyCollection<StoragePool>(this.storagePools);
            }
        }

        public StoragePool AddNewStoragePool(GaldaLor.Synergy.CommonMath.RAID.RaidType raidType, GaldaLor.Synergy.CommonMath.DriveType driveType)
        {
            // No duplicate check is made here; the allocator looks for a matching pool before
            // calling this.
            var result = new StoragePool(this, raidType, driveType);
            result.Name = string.Format("{0} drives at {1}", GaldaLorModelBuilder.NameDriveType(driveType), this.Basis);
            this.storagePools.Add(result);
            return result;
        }

        public override string ToString()
        {
            return string.Format("{0}", Name);
        }
    }
}
