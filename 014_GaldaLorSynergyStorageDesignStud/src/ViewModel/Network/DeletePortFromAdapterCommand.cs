/*
 * Deletes a physical port from a host's card inside one undo group. It refuses when the port is
 * the last of its exact type on that card, and it first removes the initiators that take their
 * address from the port.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
   public class DeletePortFromAdapterCommand : CommandWithUndoSupport
   {
      public override bool CanExecute(object parameter)
      {
         var port = parameter as PhysicalPortBase;

         if (port == null || port.Card == null || !(port.Card.Controller is Host))
         {
            return false;
         }

         // The exact runtime type is compared, so a card with two ports of this port's type allows
         // the delete and a card with one does not, whatever other port types it has.
         return port.Card.Ports.Where(p => p.GetType() == port.GetType()).Count() > 1;
      }

      protected override void ExecuteInsideUndoGroup(object parameter)
      {
         var port = (PhysicalPortBase)parameter;

         // Initiators whose AddressProvider is this port are deleted before the port, so none is
         // left referring to a removed port.
         port.Model.GetAllOf<Initiator>().Where(i => i.AddressProvider == port).DeleteAll();
         port.Delete();
      }

      protected override string GetOperationDescription(object parameter)
      {
         return "delete port "
                + ((PhysicalPortBase)parameter).PortIdentifier;
      }
   }
}
