using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class SysConfigHardwareIds
    {
        /// <summary>
        /// "slot 1: 0x1077 0x2432 0x1077 ..." or "1  0x1077  0x2432  0x0137": slot, then the PCI
        /// vendor, device and subsystem numbers (hex or decimal). A PCI bus address such as
        /// 0000:02:09.0 in the vendor place is matched and left for the caller to skip.
        /// </summary>
        public static readonly Regex SysConfigHardwareIdsMatcher
            = new Regex(@"^\s*(slot\s+)?(?<slot>\d+)\s*:?\s+(?<vendor_number>(0[xX])?[0-9a-fA-F:.]+)\s+(?<device_number>(0[xX])?[0-9a-fA-F]+)\s+(?<sub_number>(0[xX])?[0-9a-fA-F]+)\b");

        /// <summary>
        /// "8.1.2P3" gives major 8, minor 1, build 2; a fourth number is the revision.
        /// </summary>
        public static readonly Regex ModelVersion
            = new Regex(@"^\s*(?<version>(?<major>\d+)(\.(?<minor>\d+))?(\.(?<build>\d+))?(\.(?<revision>\d+))?)");
    }
}
