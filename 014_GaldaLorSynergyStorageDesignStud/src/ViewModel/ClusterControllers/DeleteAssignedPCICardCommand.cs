/*
 * Clears a PCI card slot's choice. When the slot has no selected card, it instead deletes every
 * card left in that slot number on all of the storage system's controllers. The command runs only
 * for a ControllerPCICardSlotViewModel parameter.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	using System.Collections.Generic;
	using System.Linq;

	using GaldaLor.Synergy.Core.ModelSupport;
	using GaldaLor.Synergy.Model.Things;
	using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

	using global::System.Windows;

	public class DeleteAssignedPCICardCommand : CommandBase
	{
		public static readonly DependencyProperty IsPCICardSelectedProperty =
			DependencyProperty.Register("IsPCICardSelected", typeof(bool), typeof(DeleteAssignedPCICardCommand),
			                            new UIPropertyMetadata(false));

		public bool IsPCICardSelected
		{
			get { return (bool) GetValue(IsPCICardSelectedProperty); }
			set { SetValue(IsPCICardSelectedProperty, value); }
		}

		public override bool CanExecute(object parameter)
		{
			return parameter is ControllerPCICardSlotViewModel;
		}

		public override void Execute(object parameter)
		{
			var slotViewModel = (ControllerPCICardSlotViewModel)parameter;
			// Pressing delete works in two steps: the first press clears the slot's selection, and
			// a press on an already empty slot removes the cards still present in the model for
			// that slot.
			if(slotViewModel.SelectedPCICard != null)
			{
				slotViewModel.SelectedPCICard = null;
			}
			else
			{
				RemoveViewModelOrphanedCard(slotViewModel.StorageSystem, slotViewModel.SlotNumber);
			}
		}

		private void RemoveViewModelOrphanedCard(StorageSystem storageSystem, int slotNumber)
		{
			// Matching is by slot number on each controller, so cards in the same slot on both
			// partner controllers are deleted together.
			foreach (var controller in storageSystem.Controllers)
			{
				GetMatchingCards(controller, slotNumber).DeleteAll();
			}
		}

		private IEnumerable<Card> GetMatchingCards(Controller controller, int slotNumber)
		{
			return controller.Cards.Where(c => c.Slot.Equals(slotNumber));
		}
	}
}
