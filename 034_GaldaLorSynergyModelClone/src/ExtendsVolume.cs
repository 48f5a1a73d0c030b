using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	/// <summary>
	/// Clones a volume with its qtrees and LUNs, wires the copies, and links the new volume to its
	/// original aggregate.
	/// </summary>
	public static class ExtendsVolume
	{
		public static Model.Things.Volume Clone(this Model.Things.Volume source)
		{
			var context = new CloneContext();
			var result = Clone(source, context);
			context.Wire ();
			return result;
		}

		internal static Model.Things.Volume Clone(this Model.Things.Volume source, CloneContext context = null)
		{
			if (context.CheckAlreadyCloned(source))
			{
				// Returns the volume copy already registered when the same source is reached
				// again.
				return (Volume)context.GetClonedObject(source);
			}

			var clone = new ClonesVolume(source, context);
			var result = clone.GetResult();
			context.AddCloned(source, clone);
			return result;
		}
	}
}
