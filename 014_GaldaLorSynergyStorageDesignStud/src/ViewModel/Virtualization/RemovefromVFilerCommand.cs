/*
 * Two undoable commands manage how a Volume or Qtree relates to its vFiler: one detaches it, the
 * other makes it the vFiler's root storage. Each accepts only a Volume or Qtree that already has a
 * VirtualFiler, as checked in CanExecute. ExecuteInsideUndoGroup then changes the model, and
 * GetOperationDescription builds a label naming the item and its type.
 */
using System.Linq;
using SynModel = GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class RemovefromVFilerCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            // && binds tighter than ||, so each line is a complete test; a Volume or Qtree without
            // a VirtualFiler, or any other object, is rejected.
            return parameter is SynModel.Volume && (parameter as SynModel.Volume).VirtualFiler != null || //Volume
                   parameter is SynModel.Qtree && (parameter as SynModel.Qtree).VirtualFiler != null;       //Qtree
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // Anything that is not a Volume is handled as a Qtree, since CanExecute admits only
            // these two types.
            if (parameter is SynModel.Volume)
            {
                SynModel.Volume storage = parameter as SynModel.Volume;
                // The root link is cleared before the membership because storage.VirtualFiler is
                // null afterwards, and the vFiler would otherwise keep naming a root it no longer
                // contains.
                if (storage.VirtualFiler.RootStorage == storage)
                    storage.VirtualFiler.RootStorage = null;
                storage.VirtualFiler = null;
            }
            else
            {
                SynModel.Qtree storage = parameter as SynModel.Qtree;
                if (storage.VirtualFiler.RootStorage == storage)
                    storage.VirtualFiler.RootStorage = null;
                storage.VirtualFiler = null;
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            if (parameter is SynModel.Volume)
                return string.Format("Remove Volume {0} from vFiler", ((SynModel.Volume)parameter).Name);
            else
                return string.Format("Remove Qtree {0} from vFiler", ((SynModel.Qtree)parameter).Name);
        }
    }

    public class SetRootStorageCommad : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            // This also rejects an item that is already its vFiler's root, so the command is not
            // offered for a root that is already set.
            return (parameter is SynModel.Volume && (parameter as SynModel.Volume).VirtualFiler != null && (parameter as SynModel.Volume).VirtualFiler.RootStorage != (parameter as SynModel.Volume)) || //Volume
                   (parameter is SynModel.Qtree && (parameter as SynModel.Qtree).VirtualFiler != null && (parameter as SynModel.Qtree).VirtualFiler.RootStorage != (parameter as SynModel.Qtree)); //Qtree
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            if (parameter is SynModel.Volume)
            {
                SynModel.Volume storage = parameter as SynModel.Volume;
                storage.VirtualFiler.RootStorage = storage;
            }
            else
            {
                SynModel.Qtree storage = parameter as SynModel.Qtree;
                storage.VirtualFiler.RootStorage = storage;
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            if (parameter is SynModel.Volume)
                return string.Format("Set Volume {0} as Root Storage for vFiler", ((SynModel.Volume)parameter).Name);
            else
                return string.Format("Set Qtree {0} as Root Storage for vFiler", ((SynModel.Qtree)parameter).Name);
        }
    }
}
