using System.Linq;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// Controls how we interact with an individual drive model.
    /// </summary>
    public class DriveGroup
    {
        private readonly PhysicalDrive driveModel;
        private ShelfConfigProxy myDrive;

        public DriveGroup(StackSummaryAndShelfEditor shelfEditor, PhysicalDrive driveModel)
        {
            this.driveModel = driveModel;
            Parent = shelfEditor;

            AttachCommands();
        }

        #region Property Bindings

        /// <summary>
        /// Keep a pointer around to the physical drive model. This is semi-immutable and the drive is used in lots
        /// of places.
        /// </summary>
        public PhysicalDrive PhysicalDrive
        {
            get
            {
                return driveModel;
            }
        }

        /// <summary>
        /// Keep a pointer to the parent so we can do searches and update things for the shelf
        /// </summary>
        public StackSummaryAndShelfEditor Parent { get; set; }

        /// <summary>
        /// Returns the currently selected drive model.
        /// </summary>
        public ShelfConfigProxy MyDrive
        {
            get
            {
                if (Parent.Shelf != null && Parent.Shelf.Drives.Count() > 0)
                {

                    // Rebuilt on every read from the current drive and shelf models, so the cached
                    // value is only returned unchanged while the shelf is missing or empty.
                    myDrive = new ShelfConfigProxy(driveModel.PhysicalModelIfKnown, Parent.Shelf.ShelfModelIfKnown);
                }
                return myDrive;

            }
            set
            {
                // Null selections are ignored, leaving the shelf and the cached proxy as they
                // were.
                if (value != null)
                {
                    myDrive = value;
                    ChangeShelfDriveModelCommand changeDriveCommand = new ChangeShelfDriveModelCommand
                    {
                        SelectedShelf = Parent.Shelf,
                        UndoProvider = Parent.UndoProvider,
                        FromDriveRow = driveModel.PhysicalModelIfKnown
                    };
                    // The drive swap goes through the command so it is recorded with the parent's
                    // undo provider; only the first drive row of the selection is used.
                    changeDriveCommand.Execute(myDrive.DriveRow.First().Item1);
                    // The shelf model is set after the drive change, so the shelf matches the
                    // chosen proxy's shelf row.
                    Parent.Shelf.ShelfModelIfKnown = myDrive.ShelfRow;
                    ((IHaveOnPropertyChangedMethod)Parent).OnPropertyChanged("Shelf");
                }


            }

        }

        /// <summary>
        /// This is how many disks of the current model are installed. However this value is poorly
        /// named since it is used during the selection process.
        /// </summary>
        public int NumberofDisks
        {
            get
            {
                if (Parent.Shelf == null)
                {
                    return 0;
                }

                // Counts only drives whose model matches this group, by reference comparison of
                // the model rows.
                return Parent.Shelf.Drives.Where(d => d.PhysicalModelIfKnown == driveModel.PhysicalModelIfKnown).Count();
            }
            set
            {
                // Setting a count runs an undoable command on this group's model, then raises
                // "Shelf" so bindings on the parent re-read.
                ChangeDriveCountCommand driveCountCommand = new ChangeDriveCountCommand { Shelf = Parent.Shelf, UndoProvider = Parent.UndoProvider, DriveRow = this.PhysicalDrive.PhysicalModelIfKnown };
                driveCountCommand.Execute(value);
                ((IHaveOnPropertyChangedMethod)Parent).OnPropertyChanged("Shelf");
            }
        }

        public int RemainingDriveCount
        {
            get
            {
                // Bays left for this model: the shelf maximum less drives of all other models. For
                // example, a maximum of 24 with 10 drives of other models leaves 14, however many
                // of this model are fitted.
                return Parent.Shelf.MaxDriveCount - Parent.Shelf.Drives.Where(d => d.PhysicalModelIfKnown != this.PhysicalDrive.PhysicalModelIfKnown).Count();
            }

        }
        #endregion

        #region Commands

        /// <summary>
        /// Zeroes out the disk drives
        /// </summary>
        public ComposableCommand RemoveDiskModelCommand { get; private set; }


        /// <summary>
        /// Attach commands from the parent view
        /// </summary>
        public void AttachCommands()
        {

            RemoveDiskModelCommand = new ComposableCommand(RemoveDiskModel);


        }

        public void RemoveDiskModel()
        {
            // Removing a model is a count change to zero, so it can be undone like any other count
            // edit.
            ChangeDriveCountCommand driveCountCommand = new ChangeDriveCountCommand { Shelf = Parent.Shelf, UndoProvider = Parent.UndoProvider, DriveRow = this.PhysicalDrive.PhysicalModelIfKnown };
            driveCountCommand.Execute(0);
            ((IHaveOnPropertyChangedMethod)Parent).OnPropertyChanged("Shelf");
        }
        #endregion
    }
}
