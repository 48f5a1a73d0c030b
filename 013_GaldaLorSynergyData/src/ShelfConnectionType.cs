/*
 * Link types a shelf or its drives use, each carrying a readable description.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.Data
{
    public enum ShelfConnectionType
    {
        [Description("Connected via FC")]
        FC,
        [Description("Connected via SAS")]
        SAS,
        [Description("Connected via SATA")]
        SATA,
    }
}
