/*
 * Deletes and creates cables between physical ports in the scenario model. UnMapPort removes every
 * cable that has the given port at either end. BuildCable handles a completed drag-drop of one
 * port onto another. It refuses ports on the same controller. When CableBuilder allows the pair,
 * it deletes cables that compete for either port and then builds the new cable. An
 * InvalidOperationException raised along the way is shown to the user as an error notification
 * instead of being thrown on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public static class PortMappingHelper
    {
        public static void UnMapPort (PhysicalPortBase port)
        {
            // Both Head and Tail are checked, so a cable is removed whichever direction it was
            // built in.
            IEnumerable<BelongsToScenario> deleteCables = port.Model.OfType<Cable>()
                                                              .Where(c => c.Head == port || c.Tail == port);
            ExtendsEnumerationsOfModelObjects.DeleteAll(deleteCables);
        }

        public static void BuildCable(DragDropParameter dragDropParam)
        {
            // The dragged payload must be a sequence, and only its first element is used as the
            // source port; any further dragged items are ignored.
            var draggedItem = dragDropParam.DraggedItem as IEnumerable<object>;
            object droppedItem = dragDropParam.DroppedItem;

            // Any other drag status or payload shape leaves the model untouched.
            if (dragDropParam.DragStatus == Telerik.Windows.Controls.DragDrop.DragStatus.DropComplete
                && draggedItem != null
                && droppedItem is PhysicalPortBase
                && draggedItem.FirstOrDefault() is PhysicalPortBase)
            {
                PhysicalPortBase target = (PhysicalPortBase)droppedItem;
                PhysicalPortBase source = (draggedItem.FirstOrDefault() as PhysicalPortBase);
                // If the ports are on the same controller, do not allow direct cable
                if (target.Controller == source.Controller)
                {
                    return;
                }
                try
                {
                    if (CableBuilder.CanMakeCable(target, source))
                    {
                        // The cast requires the target card's model to be a ScenarioModel. An
                        // InvalidCastException here is not caught by the handler below.
                        CableBuilder builder = new CableBuilder((ScenarioModel)target.Card.Model);

                        // First, delete any other cables that might currently be mapped to either port
                        builder.DeleteCompetingCables(source,target);

                        CableBuilder.BuildCable(target, source);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    // Only InvalidOperationException is turned into a user notification; any other
                    // exception reaches the drag-drop caller.
                    Notifier.Current.NotifyUser(GaldaLor.Synergy.Model.Validation.Message.Level.Error, ex.Message);
                }
            }
        }
    }
}
