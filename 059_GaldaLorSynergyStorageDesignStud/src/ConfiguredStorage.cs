/*
 * Holds one controller's configured storage totals: counts and sizes of aggregates, volumes and
 * LUNs, kept with the controller object and its name.
 */
using System;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public class ConfiguredStorage
    {
        public GaldaLor.Synergy.Model.Things.Controller Controller { get; set; }
        public string ControllerName { get; set; }
        public int AggrCount { get; set; }
        public Decimal AggrSize { get; set; }
        public int VolumeCount { get; set; }
        public Decimal VolumeSize { get; set; }
        public int LUNCount { get; set; }
        public Decimal LUNSize { get; set; }
    }
}
