/*
 * Clones a stack with all its shelves, their cards and their drives in one fresh context, then
 * wires every copy.
 */
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;

namespace GaldaLor.Synergy.Model.Clone
{
	public static class ExtendsStack
	{
		public static Stack Clone(this Stack source)
		{
			var context = new CloneContext();
			var result = Clone(source, context);
			context.Wire ();
			return result;
		}

		internal static Stack Clone(this Stack source, CloneContext context = null)
		{
			if (context.CheckAlreadyCloned(source))
			{
				// Reuses the copy already made for this stack, so a shared stack is copied once
				// per context.
				return (Stack)context.GetClonedObject(source);
			}

			var clone = new ClonesStack(source, context);
			var result = clone.GetResult();
			context.AddCloned(source, clone);
			return result;
		}
	}
}
