/*
 * Builds the port-to-stack mapping list for one controller, covering only its initiator ports, and
 * uses the base class to turn each port into a row. The constructor subscribes to changes in the
 * controller's port collection and to its Name property, then fills the list straight away.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class PortStackMappingListViewModel : StackMappingListViewModeBase
    {
        private readonly Controller controller;

        public PortStackMappingListViewModel(ShelfMappingViewModel parent,Controller controller)
            : base(parent,controller.StorageSystem, controller)
        {
            this.controller = controller;
            
            // The weak event managers subscribe without the controller holding a strong reference
            // to this view model, so the subscriptions alone do not keep it alive.
            CollectionChangedEventManager.AddListener(this.controller.Ports, this);
            PropertyChangedEventManager.AddListener(this.controller, this, "Name");
            InitializePortStackMappingDetails();
        }

        public override string PortMappingTitle
        {
            get { return controller.Name; }
        }

        protected override void InitializePortStackMappingDetails()
        {
            // Gathers ports from every card. It keeps only ports that have a model and are
            // currently configured as initiators, then sorts them by name across all cards.
            var finalList = from card in controller.Cards
                            from port in card.Ports
                            where port.Model != null && DeterminesPortInitiatorStatus.IsCurrentlyConfiguredAsAnInitiator(port)
                            orderby port.Name
                            select port;
            
            IEnumerable<PortStackMappingDetails> finalResult = (from port in finalList
                                                                select MakePortStackMappingDetails(port)).ToList();

            // Each call replaces the whole collection rather than editing it in place.
            PortStackMappingDetails = new Collection<PortStackMappingDetails>(finalResult.ToList());
        }


        protected override string FindStackModuleMappedToPort(Stack stack, PhysicalBlockPort physicalBlockPort)
        {
            // First throws InvalidOperationException when no channel mapping points at this port.
            // Otherwise it returns the key of the first matching mapping.
            return stack.AllChannelMappings.Where(k => k.Value != null && k.Value == physicalBlockPort).First().Key;
        }
    }
}
