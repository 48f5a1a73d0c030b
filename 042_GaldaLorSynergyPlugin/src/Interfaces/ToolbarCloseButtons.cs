using System.ComponentModel;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// The members are bit flags and can be combined. Each new member needs its own unused power of
    /// two, or CheckVisibility will match the wrong buttons.
    /// </summary>
    public enum ToolbarCloseButtons
    {
        /// <summary>
        ///  A generic close and save button
        /// </summary>
        [Description("Close (implies save)")]
        Close = 0x1,

        /// <summary>
        /// A close and save which also adds systems
        /// </summary>
        [Description("Close and Add Systems (implies save)")]
        CloseAndAddSystems = 0x2,

        /// <summary>
        /// A close and save which also replaces some or all of the existing systems with
        /// the result of Add Systems.  (That is, same as CloseAndAddSystems but
        /// also requires new systems to replace the existing ones.)
        /// </summary>
        [Description("Close and Replace Systems (implies save)")]
        CloseAndReplaceSystems = 0x4,

        /// <summary>
        /// A help button beside the close button.
        /// </summary>
        [Description("Help")]
        Help = 0x8,

        // The names the host (MyPortfolio.Interface) checks: the add and replace buttons above.
        AddSystems = CloseAndAddSystems,
        ReplaceSystems = CloseAndReplaceSystems,
        AddReplaceSystems = AddSystems | ReplaceSystems,

        // The names the plug-ins ask for. Importer Beta closes through its single button,
        // the host's Add Systems, which raises IPluginContext.AddSystems for its ImporterModel; the
        // others add no systems, so each is the plain close button, with help where its name says so.
        Always = Close,
        SingleClose = CloseAndAddSystems,
        CloseAll = Close,
        CloseToolOnly = Close,
        CloseCloseButton = Close,
        CloseSubWindow = Close,
        DblArrowCloseAndButton = Close,
        Both = Close | Help,
        CancelHelp = Close | Help
    }
}
