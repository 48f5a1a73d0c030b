/*
 * Clones a card. Its context-taking method is named CloneShelfModule, and ClonesShelf calls it
 * under that name.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public static class ExtendsShelfModule
	{
		public static Card Clone(this Card source)
		{
			var context = new CloneContext();
			// A card is copied on its own here, so Wire resolves its Controller to the source
			// card's original parent.
			var result = CloneShelfModule(source, context);
			context.Wire ();
			return result;
		}
			
		internal static Card CloneShelfModule(this Card source, CloneContext context = null)
		{
			if (context.CheckAlreadyCloned(source))
			{
				return (Card)context.GetClonedObject(source);
			}

			var clone = new ClonesShelfModule(source, context);
			var result = clone.GetResult();
			context.AddCloned(source, clone);
			return result;
		}
	}
}
