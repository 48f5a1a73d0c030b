using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsVolume
    {
        /// <summary>
        /// Return the total size of the Luns that are currently provisioned on this volume in bytes.
        /// </summary>
        /// <param name="vol"></param>
        /// <returns></returns>
        public static Int64 GetProvisionedLunSize_Bytes(this Volume vol)
        {
            // ToList takes a snapshot before summing in Int64. An empty Luns collection gives 0,
            // and a null one throws.
            return vol.Luns.ToList().Sum(l => l.Size_Bytes);
        }

        /// <summary>
        /// Return the size of the reserved portion of the provisioned Luns on this volume.
        /// </summary>
        /// <param name="vol"></param>
        /// <returns></returns>
        public static Int64 GetReservedLunSize_Bytes(this Volume vol)
        {
            return vol.Luns.ToList().Where(l => l.SpaceReservationIsEnabled).Sum(l => l.Size_Bytes);            
        }

        /// <summary>
        /// Return the amount of space being reserved by the luns on this volume in bytes.
        /// </summary>
        /// <param name="vol"></param>
        /// <returns></returns>
        public static Int64 GetSpaceReservedByLun_Bytes(this Volume vol)
        {
            // Multiplying before dividing keeps the integer result from rounding down too early.
            // For example, 1000 reserved bytes at 50 percent gives 500, and any remainder is
            // truncated.
            return (vol.GetReservedLunSize_Bytes() * vol.FractionalReserve_Pct) / 100;
        }

        /// <summary>
        /// Returns true if the guarantee option is not set to 'none'
        /// The guarantee option on a volume (not flexgroup) will be 'volume', 'file', 'volume_grow', 'file grow' or 'none'
        /// </summary>
        public static bool IsVolumeGuaranteed(this Volume vol)
        {
            // This is an exact, case-sensitive string match against the enum name. Any other
            // stored text, even a different spelling of none, counts as guaranteed.
            if (vol.GetVolumeGuaranteType() != Enum.GetName(typeof(VolumeGuaranteeType), VolumeGuaranteeType.none))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the volume guarantee option set for the volume if the options property is not null. 
        /// If the options property is null, then return 'none'
        /// The guarantee option on a volume (not flexgroup) will be 'volume', 'file', 'volume_grow', 'file grow' or 'none'
        /// </summary>
        public static string GetVolumeGuaranteType(this Volume vol)
        {
            if (vol.Options != null && vol.Options.ContainsKey("guarantee")){
                return vol.Options["guarantee"];
            }
            else
            {
                // A missing options map or a missing guarantee key both report the none name, so
                // callers always get a string.
                return Enum.GetName(typeof(VolumeGuaranteeType), VolumeGuaranteeType.none);

            }
        }

        /// <summary>
        /// Check if the volume is a root volume. If using api call for list volumes, api will never
        /// flag the property root to 'true'. So if the root option is not present, return false. If it is
        /// present, return true when its value is empty or 'true' else return false
        /// </summary>
        public static bool IsRootVolume(this Volume vol)
        {
            // Unlike the guarantee lookup, this expects Options to be non-null.
            if (vol.Options.ContainsKey("root") == false)
                return false;
            // An empty value means true. Any value other than true or false (case-insensitive)
            // makes bool.Parse throw.
            return (string.IsNullOrEmpty(vol.Options["root"]) || (bool.Parse(vol.Options["root"])));
        }

        /// <summary>
        /// Return an unused Qtree name for this volume.  Name is "q<n>" where n is the 
        /// number of Qtrees (or whatever is required to get a unique name).
        /// </summary>
        public static string DetermineNewQtreeName(this Volume vol)
        {
            // Starting from the qtree count usually lands on a free name at once. For example, q0,
            // q1 and q2 give q3.
            int i = vol?.Qtrees?.Count ?? 0;
            String name = String.Format("q{0}", i);

            // This keeps incrementing past taken names, so gaps or renamed qtrees still yield a
            // unique name.
            while (vol.IsDuplicatedQtreeName(name))
            {
                i++;
                name = String.Format("q{0}", i);
            }

            return name;
        }

        /// <summary>
        /// Return whether the given Qtree name is already being used on this volume.
        /// </summary>
        /// <param name="qtreeName"></param>
        /// <returns></returns>
        public static Boolean IsDuplicatedQtreeName(this Volume vol, String qtreeName)
        {
            // SingleOrDefault throws if two qtrees already share the name.
            if (vol.Qtrees != null &&
                vol.Qtrees.Where(q => q.Name == qtreeName).SingleOrDefault() != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Return an unused LUN name for this volume.  Name is "lun<n>" where n is the
        /// number of total LUNs on the volume (or whatever is required to get a unique name).
        /// </summary>
        public static String DetermineNewLunName(this Volume vol)
        {
            // The start index counts LUNs outside any qtree plus LUNs inside qtrees. For example,
            // 2 volume-level LUNs and 3 qtree LUNs start at lun5.
            int i = vol?.Luns?.Where(l => l.Qtree == null).Count() ?? 0;
            // Qtrees must be non-null here.
            int count = vol.Qtrees.SelectMany(q => q.Luns).Count();
            i += count;

            String name = String.Format("lun{0}", i);

            while (vol.IsDuplicatedLunName(name))
            {
                i++;
                name = String.Format("lun{0}", i);
            }

            return name;
        }

        /// <summary>
        /// Return whether the given LUN name is already being used on this volume.
        /// </summary>
        /// <param name="vol"></param>
        /// <param name="lunName"></param>
        /// <returns></returns>
        public static bool IsDuplicatedLunName(this Volume vol, String lunName)
        {
            // Names are checked against RelativePath. SingleOrDefault throws if two LUNs share the
            // same path.
            if (vol.Luns != null &&
                vol.Luns.Where(l => l.RelativePath == lunName).SingleOrDefault() != null)
            {
                return true;
            }
            return false;
        }
    }
}
