/*
 * Gives a controller a public deep copy that runs the copy pass and then the Wire pass on one
 * fresh context.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public static class ExtendsController
	{
		public static Controller Clone(this Controller source)
		{
			var context = new CloneContext();
			var result = Clone(source, context);
			context.Wire ();
			return result;
		}

		internal static Controller Clone(this Controller source, CloneContext context = null)
		{
			// Returns the existing copy if this controller was already reached through another
			// path.
			if (context.CheckAlreadyCloned(source))
			{
				return (Controller)context.GetClonedObject(source);
			}

			var clone = new ClonesController(source, context);
			var result = clone.GetResult();
			// The controller is registered only after its children are cloned, which is why parent
			// links wait for Wire.
			context.AddCloned(source, clone);
			return result;
		}
	}
}
