namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System.ComponentModel;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization;

    /// <summary>
    /// An indication of what kind of site this is compared to the other site.
    /// </summary>
    public enum SiteBasis
    {
        /// <summary>
        /// The production site.
        /// </summary>
        [Description("Production")]
        Production,

        /// <summary>
        /// The backup site. The presence of this basis implies the existence of a production site for recovery purposes.
        /// </summary>
        [Description("Backup")]
        Backup,

        /// <summary>
        /// A recovery production site.
        /// </summary>
        [Description("Production Recovery")]
        ProductionRecovery,

        /// <summary>
        /// A recovery backup site.
        /// </summary>
        [Description("Backup Recovery")]
        BackupRecovery
    }
}
