/*
 * Mutable holder for counts of internal and external shelves, disks and stacks, with a
 * per-connection-type tally of ports consumed. It calculates nothing itself, and PortsConsumed
 * stays null until assigned.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.CommonMath
{
    public class ShelfAndPortCountSummary
    {
        public int InternalShelfCount { get; set; }
        public int InternalDiskCount { get; set; }

        public int ExternalDiskCount { get; set; }
        public int ExternalShelfCount { get; set; }
        public int ExternalStackCount { get; set; }

        public Dictionary<ShelfConnectionType, int> PortsConsumed { get; set; }
    }
}
