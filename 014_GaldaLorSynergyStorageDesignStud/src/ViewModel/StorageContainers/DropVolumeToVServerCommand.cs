/*
 * Checks and carries out dropping a dragged volume onto a VServer, inside an undoable command.
 * CanExecute accepts a DragDropParameter whose dragged item is an enumerable. It looks only at the
 * first element, which must be a Volume on an aggregate in the same cluster as the target VServer.
 * ExecuteInsideUndoGroup reassigns the volume's VServer, and GetOperationDescription names the
 * volume and the VServer for the undo entry.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;
using GaldaLor.Synergy.Core.ModelSupport;
using Telerik.Windows.Controls.DragDrop;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class DropVolumeToVServerCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            if(parameter is DragDropParameter && (parameter as DragDropParameter).DraggedItem is IEnumerable<object>)
            {
                var dragDropParameter = parameter as DragDropParameter;
                var dragedItems = dragDropParameter.DraggedItem as IEnumerable<object>;
                var dropedItem = dragDropParameter.DroppedItem;

                // Only the first dragged element is examined, so other selected items are ignored.
                // An empty selection gives null, and the check then returns false.
                var firstDraggedItem = dragedItems.FirstOrDefault();
                var vol = firstDraggedItem as Volume;
                var vserver = dropedItem as VServer;
                return vol !=null && vserver != null && vol.Aggregate!=null && vol.Aggregate.Controller.StorageSystem.Cluster == vserver.Cluster; 
            }
            return false;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var dragDropParameter = parameter as DragDropParameter;
            var dragedItems = (parameter as DragDropParameter).DraggedItem as IEnumerable<object>;
            var firstDraggedItem = dragedItems.FirstOrDefault();

            var vol = firstDraggedItem as Volume;
            // The volume's VServer changes only when the drag reports DropComplete; for any other
            // status the volume is left as it is.
            if (dragDropParameter.DragStatus == DragStatus.DropComplete)
            {
                vol.VServer = (VServer)((DragDropParameter)parameter).DroppedItem;
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            var dragedItems = (parameter as DragDropParameter).DraggedItem as IEnumerable<object>;
            return string.Format("Move Volume {0} to VServer {1}", ((Volume)dragedItems.FirstOrDefault()).Name, ((VServer)((DragDropParameter)parameter).DroppedItem).Name);
        }
    }
}
