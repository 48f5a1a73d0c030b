/*
 * Clones an entire storage system through one context and then wires every copied object under it.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public static class ExtendsStorageSystem
	{
		public static StorageSystem Clone(this StorageSystem source)
		{
			var context = new CloneContext();
			var result = Clone(source, context);
			context.Wire ();
			return result;
		}

		internal static StorageSystem Clone(this StorageSystem source, CloneContext context = null)
		{
			if (context.CheckAlreadyCloned(source))
			{
				return (StorageSystem)context.GetClonedObject(source);
			}

			// No scenario model is passed, so the copy takes the source system's own Model.
			var clone = new ClonesStorageSystem(source, context);
			var result = clone.GetResult();
			context.AddCloned(source, clone);
			return result;
		}
	}
}
