/*
 * Adds a check telling whether a volume row has any LUN rows linked to it.
 */
using System;
using System.Linq;

namespace GaldaLor.Synergy.Model.Portability
{
    public static class ExtendsVolumeRow
    {
        public static bool ContainsLUNs(this PortableModel.VolumeRow volRow)
        {
            // One or more linked LUN rows gives true; none gives false.
            return volRow.GetLunRows().Count() > 0;
        }

    }
}
