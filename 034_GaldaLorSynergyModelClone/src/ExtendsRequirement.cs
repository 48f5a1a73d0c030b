/*
 * Clones a requirement through a fresh context and then wires it, or reuses a copy already in a
 * shared context.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public static class ExtendsRequirement
	{
		public static Requirement Clone(this Requirement source)
		{
			var context = new CloneContext();
			var result = Clone(source, context);
			// ClonesRequirement.Wire is empty, so this pass only matters for anything else
			// registered in the context.
			context.Wire();
			return result;
		}

		internal static Requirement Clone(this Requirement source, CloneContext context = null)
		{
			if (context.CheckAlreadyCloned(source))
			{
				return (Requirement)context.GetClonedObject(source);
			}

			var clone = new ClonesRequirement(source, context);
			var result = clone.GetResult();
			context.AddCloned(source, clone);
			return result;
		}
	}
}
