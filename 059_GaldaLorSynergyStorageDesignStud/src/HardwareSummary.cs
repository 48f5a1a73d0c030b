/*
 * Holds per-system hardware totals: disk counts by drive type, rack units and spares.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public class HardwareSummary
    {
        public string StorageSystemName { get; set; }
        public StorageSystem StorageSystem { get; set; }
        public int SASFC10KRPM { get; set; }
        public int SASFC15KRPM { get; set; }
        public int SATA { get; set; }
        public int MSATA { get; set; }
        public int SSD { get; set; }
        /// <summary>
        /// Derived on each read from the five drive-type counts; Spares is not added in.
        /// </summary>
        public int TotalDisks
        {
            get { return this.SASFC10KRPM + this.SASFC15KRPM + this.SATA + this.MSATA + this.SSD; }
        }
        public int RackUnits { get; set; }
        public int Spares { get; set; }
    }
}
