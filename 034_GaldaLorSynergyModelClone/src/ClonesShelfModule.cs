/*
 * Copies a card's model and serial number, and in Wire relinks its Controller property through the
 * clone context.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public class ClonesShelfModule : Clones
	{
		public ClonesShelfModule(Card source, CloneContext context = null) : base(source, context)
		{
		}

		private Card Source
		{
			get { return (Card)CloneSource; }
		}

		private Card Destination
		{
			get { return (Card)CloneDestination; }
		}

		internal override void Wire()
		{
			Destination.Controller = (Shelf)CloneContext.ResolveCloneParent(Source.Controller);
		}

		public Card GetResult()
		{
			CloneDestination = CopyOneShelfModule(Source);
			return Destination;
		}

		private Card CopyOneShelfModule(Card shelfModule)
		{
			// Only Model and SerialNumber are carried over to the new card.
			var newShelfModule = new Card {
				Model = shelfModule.Model,
				SerialNumber = shelfModule.SerialNumber,
				};
			return newShelfModule;
		}
	}
}
