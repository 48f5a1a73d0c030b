/*
 * Wraps a Lun so views can edit its MountPoint as two fields, a host name and a drive letter,
 * stored together as "host:/drive". Each getter splits the stored string at the first ":/". Each
 * setter rebuilds the string from the new half plus the other half read from the current mount
 * point.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldaLor.Synergy.Model.Things;

    public class LunMountPointProxy
    {
        private readonly Lun lun;

        public LunMountPointProxy(Lun lun)
        {
            this.lun = lun;
        }

        public IEnumerable<Host> Hosts
        {
            get { return lun.Model == null ? Enumerable.Empty<Host>() : lun.Model.OfType<Host>(); }
        }

        public IEnumerable<string> HostNames
        {
            get
            {
                var names = Hosts.Select(h => h.Name).ToList();
                // For SnapDrive for Windows mappings, only hosts whose OS starts with "Windows"
                // are offered.
                if (lun.MappingStyle == Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS)
                {
                    names = Hosts.Where(h => h.OS.StartsWith("Windows")).Select(h => h.Name).ToList();
                }

                // An empty name is always appended as the last entry, even when there are no
                // hosts.
                names.Add(string.Empty);
                return names.AsEnumerable();
            }
        }

        public string Host
        {
            get { return ConvertHost(lun.MountPoint); }
            set { lun.MountPoint = ConvertHostBack(value); }
        }

        public string DriveLetter
        {
            get { return ConvertDriveLetter(lun.MountPoint); }
            set { lun.MountPoint = ConvertDriveLetterBack(value); }
        }

        /// <summary>
        /// Returns the text after the first ":/", e.g. "srv1:/E" gives "E". A string without the
        /// separator is returned whole, so "E" reads as drive "E" with host "".
        /// </summary>
        public static string ConvertDriveLetter(string m)
        {
            if (!string.IsNullOrEmpty(m) && m.IndexOf(":/") > -1)
            {
                return m.Substring(m.IndexOf(":/") + ":/".Length);
            }

            return m;
        }

        public string ConvertDriveLetterBack(string d)
        {
            return GetFormattedMountPoint(Host, d);
        }

        public static string ConvertHost(string m)
        {
            if (!string.IsNullOrEmpty(m) && m.IndexOf(":/") > -1)
            {
                return m.Substring(0, m.IndexOf(":/"));
            }

            return string.Empty;
        }

        public string ConvertHostBack(string h)
        {
            return GetFormattedMountPoint(h, DriveLetter);
        }

        /// <summary>
        /// When both parts are empty, the mount point is set to null. Otherwise the separator is
        /// always written, e.g. host "srv1" with an empty drive gives "srv1:/".
        /// </summary>
        private static string GetFormattedMountPoint(string h, string d)
        {
            if (string.IsNullOrEmpty(h) && string.IsNullOrEmpty(d))
            {
                return null;
            }

            return string.Format("{0}{1}{2}", h, ":/", d);
        }
    }
}
