/*
 * Extension helpers that decide whether a card or port still carries configuration, and that find
 * or make a controller's bucket card in slot 99. A port counts as configured when it has a
 * configuration object, any LIFs, any derived ports, or when it is an endpoint in a stack channel
 * mapping. A card counts as configured when any of its ports does.
 */
namespace GaldaLor.Synergy.Model.Building
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using GaldaLor.Synergy.Core.ModelSupport;
	using GaldaLor.Synergy.Model.Things;

	public static class HandlesCardDeletion
	{
		public const int BucketCardSlotNumber = 99;

		public static bool HasAttachedConfiguration(this Card card)
		{
			return card.Ports.Any(p => p.HasAttachedConfiguration());
		}

		public static bool HasAttachedConfiguration(this PhysicalPortBase physicalPort)
		{
			return (physicalPort.Configuration != null) ||
				physicalPort.LIFs.Any() ||
				physicalPort.DerivedPorts.Any() ||
				physicalPort.PortHasAttachedStack();
		}

		public static bool PortHasAttachedStack(this PhysicalPortBase physicalPort)
		{
			// Every Stack in the model is scanned and compared by reference, so the cost grows
			// with the number of stacks and channel mappings.
			var stackendPorts = from s in physicalPort.Model.OfType<Stack>()
								from p in s.AllChannelMappings.Values
								select p;
			return stackendPorts.Any(port => ReferenceEquals(port, physicalPort));
		}

		public static Card FindOrCreateBucketCard(this IHaveCards controller)
		{
			// DefaultIfEmpty gives null when there is no bucket card, which leads to a new card in
			// slot 99. Single throws if the controller holds more than one card in slot 99.
			var bucketCard = controller.Cards.Where(IsBucketCard).DefaultIfEmpty().Single();

			return bucketCard ?? new Card
				{
					Controller = controller,
					Slot = BucketCardSlotNumber,
				};
		}

		public static bool IsBucketCard(Card card)
		{
			return card.Slot == BucketCardSlotNumber;
		}
	}
}
