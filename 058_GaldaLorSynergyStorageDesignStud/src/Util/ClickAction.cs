namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Decides how a click treats an existing selection.
    /// </summary>
    public enum ClickAction
    {
        /// <summary>
        /// If there is already an item selected when you click, keep it selected
        /// </summary>
        KeepSelectionIfItemSelected,

        /// <summary>
        /// Regardless of what the prior selection was, change to the new selection
        /// </summary>
        OverrideSelection,
    }
}
