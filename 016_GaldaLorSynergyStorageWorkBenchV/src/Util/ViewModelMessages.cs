namespace GaldaLor.Synergy.StorageWorkBench.Util
{
    /// <summary>
    /// The dialog messages the workbench view models send and the plug-in's AggregateDialogHandler
    /// listens for; the payload is the dialog's view model.
    /// </summary>
    public enum ViewModelMessages
    {
        /// <summary>Opens the aggregate or volume group editor for an AggregateEditorBase.</summary>
        ShowAggregateEditorDialog,
        /// <summary>Closes the dialog shown for the view model passed.</summary>
        CloseDialySuccess,
        /// <summary>Opens the storage system name editor.</summary>
        ShowStorageNameEditDialog,
        /// <summary>Opens the add-required-drives confirmation.</summary>
        ShowAddDriveDialog,
    }
}
