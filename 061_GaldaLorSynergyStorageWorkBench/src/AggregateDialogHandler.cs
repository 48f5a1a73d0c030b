/*
 * Opens the workbench's editor dialogs when mediator messages arrive, and closes them when a close
 * message carries the same view model. The first read of Instance builds the one handler object,
 * and its constructor registers the four mediator callbacks, so no dialog opens before that read.
 * Each show method creates a DialogBox, sets the view model as the DataContext of a new view, and
 * records the dialog in a static dictionary keyed by that view model instance. The close handler
 * looks up the dialog by that same object, so a view model acts as the handle for its own dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.StorageWorkBench.Util;
using GaldaLor.Synergy.StorageWorkBench.View;
using GaldaLor.Synergy.StorageWorkBench.ViewModel;

namespace GaldaLor.Synergy.StorageWorkBench
{
    public class AggregateDialogHandler
    {
        /// <summary>
        /// Static, but only assigned in the private constructor, so it stays null until Instance is
        /// first read.
        /// </summary>
        static Dictionary<object, DialogBox> dialogDict;
        static AggregateDialogHandler singleton;
        static object lockInstance = new object();
        private AggregateDialogHandler()
        {
            dialogDict = new Dictionary<object, DialogBox>();

            // Each callback casts its payload, so a payload of another type throws
            // InvalidCastException inside the handler.
            Mediator.Instance.Register(x => ShowAggregateDialog((AggregateEditorBase)x),
                ViewModelMessages.ShowAggregateEditorDialog);
            // The payload is used directly as the dictionary key, so it must be the same view
            // model object that opened the dialog.
            Mediator.Instance.Register(x => CloseDialog(x), ViewModelMessages.CloseDialySuccess);
            Mediator.Instance.Register(x => ShowStorageNameEditDialog((EditStorageSystemNameViewModel)x),
                ViewModelMessages.ShowStorageNameEditDialog);
            Mediator.Instance.Register(x => ShowAddDriveConfirmDialog((AddDriveConfirmDialogViewModel) x),
                    ViewModelMessages.ShowAddDriveDialog);
        }

        public static AggregateDialogHandler Instance
        {
            get
            {
                // The lock only guards creation, so concurrent first reads still build a single
                // handler and register the callbacks once.
                lock (lockInstance)
                {
                    if (singleton == null)
                    {
                        singleton = new AggregateDialogHandler();
                    }
                }

                return singleton;
            }
        }

        static void CloseDialog(object key)
        {
            // A key with no open dialog is ignored, so closing twice or closing an unknown object
            // does nothing.
            if (dialogDict.Keys.Contains(key))
            {
                dialogDict[key].Close();
                dialogDict.Remove(key);
            }
        }

        static void ShowAggregateDialog(AggregateEditorBase aggrEditorViewModel)
        {
            // The DialogBox is created before the null check and is dropped unused when the view
            // model is null.
            DialogBox dialog = new DialogBox();

            if (null != aggrEditorViewModel)
            {
                // Only these two subtypes get a dialog; any other AggregateEditorBase is silently
                // ignored.
                if (aggrEditorViewModel is AddAggregateViewModel)
                {
                    AddAggregateView view = new AddAggregateView();

                    view.DataContext = aggrEditorViewModel;

                    // The entry is added before Show, and Dictionary.Add throws ArgumentException
                    // if this view model already has an open dialog.
                    dialogDict.Add(aggrEditorViewModel, dialog);
                    dialog.Show(view, "Add/Edit Aggregate", Icons.GaldaLorIcon, view.Parent as Window, false);
                }
                else if (aggrEditorViewModel is VolumeGroupEditorViewModel)
                {
                    VolumeGroupEditorView view = new VolumeGroupEditorView();

                    view.DataContext = aggrEditorViewModel;

                    dialogDict.Add(aggrEditorViewModel, dialog);
                    dialog.Show(view, "Add/Edit Volume Group", Icons.GaldaLorIcon, view.Parent as Window, false);
                }
            }
        }

        static void ShowStorageNameEditDialog(EditStorageSystemNameViewModel editStorageSystemNameViewModel)
        {
            DialogBox dialog = new DialogBox();

            if (null != editStorageSystemNameViewModel)
            {
                EditStorageSystemNameView editView = new EditStorageSystemNameView();

                editView.DataContext = editStorageSystemNameViewModel;

                dialogDict.Add(editStorageSystemNameViewModel, dialog);
                dialog.Show(editView, "Edit Storage System Name", Icons.GaldaLorIcon, editView.Parent as Window, false);
            }
        }

        static void ShowAddDriveConfirmDialog(AddDriveConfirmDialogViewModel addDriveViewModel)
        {
            DialogBox dialog = new DialogBox();

            if (null != addDriveViewModel)
            {
                ConfirmAddDriveDialog confirmAddDriveDialog = new ConfirmAddDriveDialog();

                confirmAddDriveDialog.DataContext = addDriveViewModel;

                dialogDict.Add(addDriveViewModel, dialog);
                dialog.Show(confirmAddDriveDialog, "Add Required Drives", Icons.GaldaLorIcon, confirmAddDriveDialog.Parent as Window, false);
            }
        }
    }
}
