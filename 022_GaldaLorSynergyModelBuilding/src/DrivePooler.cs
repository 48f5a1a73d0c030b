/*
 * Splits a storage system's drives into pools of equal DriveSpec and enumerates them, largest pool
 * first. DrivePooler subscribes to AllDrives change events in its constructor and drops its cached
 * pools on each change. The next enumeration then regroups the drives lazily. Dispose removes the
 * subscription; until then, the system's collection holds a reference to the pooler. DriveSpec
 * keys the pools by type, speed and rounded capacity, and equal specs are shared through a static
 * table.
 */
using GaldaLor.Synergy.Model.Things;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace GaldaLor.Synergy.Model.Building
{
    public class DrivePooler : IDisposable, IEnumerable<IGrouping<DriveSpec, Drive>>
    {
        private readonly StorageSystem system;
        /// <summary>
        /// Null means stale: it is set on construction and on every drive change, and RebuildPools
        /// refills it only when something enumerates.
        /// </summary>
        private IEnumerable<IGrouping<DriveSpec, Drive>> drivePools;

        public DrivePooler(StorageSystem system)
        {
            this.system = system;

            AttachToStorageSystem();
            ResetPools();
        }

        private void RebuildPools()
        {
            // ToList groups once, so repeated enumerations reuse these groups. Because
            // OrderByDescending is stable, pools with equal counts keep the order in which GroupBy
            // first met their spec.
            drivePools = system.AllDrives.GroupBy(d => DriveSpec.For(d))
                                         .OrderByDescending(g => g.Count())
                                         .ToList();
        }

        private void ResetPools()
        {
            drivePools = null;
        }

        private void EnsurePoolsPresent()
        {
            if (drivePools == null)
            {
                RebuildPools();
            }
        }

        private void AttachToStorageSystem()
        {
            system.AllDrives.CollectionChanged += StorageSystem_AllDrives_CollectionChanged;
        }

        private void DetatchFromStorageSystem()
        {
            system.AllDrives.CollectionChanged -= StorageSystem_AllDrives_CollectionChanged;
        }

        private void StorageSystem_AllDrives_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ResetPools();
        }

        public void Dispose()
        {
           DetatchFromStorageSystem();
        }

        public IEnumerator<IGrouping<DriveSpec, Drive>> GetEnumerator()
        {
            EnsurePoolsPresent();
            return drivePools.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            EnsurePoolsPresent();
            return ((IEnumerable)drivePools).GetEnumerator();
        }
    }

    public sealed class DriveSpec
    {
        /// <summary>
        /// Static and shared by every pooler, with entries never removed. Each hash code holds one
        /// spec, so a later spec with that hash but other values is not stored.
        /// </summary>
        private static Dictionary<int, DriveSpec> specsByHashCode = new Dictionary<int, DriveSpec>();

        public static DriveSpec For(Drive drive)
        {
            return Intern(new DriveSpec(drive));
        }

        private static DriveSpec Intern(DriveSpec spec)
        {
            var hashCode = spec.GetHashCode();
            DriveSpec interned = null;

            // Lookup is by hash, then by value: a spec that differs from the one stored under its
            // hash code is returned as is, without being shared.
            if (specsByHashCode.TryGetValue(hashCode, out interned))
            {
                return interned.Equals(spec) ? interned : spec;
            }

            specsByHashCode[hashCode] = spec;
            return spec;
        }

        private DriveSpec(Drive drive)
        {
            DriveType           = drive.DriveClass;
            RotationSpeed       = drive.ImportedDriveSpeed;
            // Banker's rounding of the decimal capacity puts drives with, say, 999.6 and 1000.4
            // into one pool, since both become 1000.
            RightSizedCapacity  = Math.Round((decimal)drive.CapacitySummary.RightSizedCapacity);
        }

        public CommonMath.DriveType DriveType { get; private set; }
        public decimal RotationSpeed { get; private set; }
        public decimal RightSizedCapacity { get; private set; }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(obj, this)) { return true; }
            if (!(obj is DriveSpec)) { return false; }
            DriveSpec other = (DriveSpec)obj;

            return (DriveType           == other.DriveType)         &&
                   (RotationSpeed       == other.RotationSpeed)     &&
                   (RightSizedCapacity  == other.RightSizedCapacity);
        }

        public override int GetHashCode()
        {
             // Multiplication binds tighter than ^, so this is (type*7) XOR (speed*3) XOR
             // capacity. Equal specs hash alike, but unequal specs can collide, which Intern
             // handles.
             return DriveType.GetHashCode() * 7 ^
                    RotationSpeed.GetHashCode() * 3 ^
                    RightSizedCapacity.GetHashCode();
        }
    }
}
