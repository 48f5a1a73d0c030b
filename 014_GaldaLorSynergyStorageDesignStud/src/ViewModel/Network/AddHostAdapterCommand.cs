/*
 * Base for undoable commands that add an adapter to a physical host. It is enabled only when a
 * navigator is set and the parameter is a Host of type PHYSICAL. Subclasses supply port creation
 * on a card, and a helper builds an Initiator for a port.
 */
using System.Windows;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public abstract class AddHostAdapterCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return (Navigator != null && parameter is Host && (parameter as Host).Type == Host.HostType.PHYSICAL);
        }

        protected abstract void CreatePort(Card card);
        protected Initiator AttachInitiatorToPort(Card card, IHaveAddress p, string protocol) {
            // Host comes from the card's Controller and is null when that controller is not a
            // Host.
            var newInitiator = new Initiator {
                                                 Host = card.Controller as Host,
                                                 AddressProvider = p,
                                                 Protocol = protocol
                                             };
            return newInitiator;
        }
    }
}
