/*
 * Deep-copies a graph of scenario objects in two passes: each Clones subclass copies one object
 * into CloneDestination, and CloneContext maps every source object, by reference, to the Clones
 * that copied it. After everything is copied, Wire sets the parent links on each copy.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public abstract class Clones
	{
		public Clones(BelongsToScenario source, CloneContext context)
		{
			this.CloneSource = source;
			// A null context gives this copy a private map, so it cannot see objects cloned
			// through any other context.
			this.CloneContext = context != null ? context : new CloneContext();
		}

		internal abstract void Wire();
		protected BelongsToScenario CloneSource { get; set; }
		protected CloneContext CloneContext { get; set; }
		public BelongsToScenario CloneDestination { get; set; }
	}


	public class CloneContext : IEqualityComparer<object>
	{
		private readonly IDictionary<object, Clones> clonedObjects;

		public CloneContext()
		{
			// Passing this object as the comparer makes keys match only when they are the same
			// instance.
			this.clonedObjects = new Dictionary<object, Clones>(this);
		}

		public bool CheckAlreadyCloned(object source)
		{
			if (source != null && this.clonedObjects.ContainsKey(source))
			{
				return true;
			}

			return false;
		}

		public BelongsToScenario GetClonedObject(object source)
		{
			if (source != null && this.clonedObjects.ContainsKey(source))
			{
				return this.clonedObjects[source].CloneDestination;
			}

			return null;
		}

		public object ResolveCloneParent(object source)
		{
			var value = GetClonedObject(source);
			// Falls back to the source itself, so a copy whose parent was not cloned in this
			// context stays linked to the original parent.
			return value != null ? value : source;
		}

		internal void AddCloned(BelongsToScenario source, Clones clone)
		{
			// Dictionary.Add throws on a duplicate source, so callers check CheckAlreadyCloned
			// first.
			this.clonedObjects.Add(source, clone);
		}

		internal void Wire()
		{
			foreach (var clone in this.clonedObjects.Values)
			{
				clone.Wire();
			}
		}

		bool IEqualityComparer<object>.Equals(object x, object y)
		{
			return object.ReferenceEquals(x, y);
		}

		int IEqualityComparer<object>.GetHashCode(object obj)
		{
			return obj.GetHashCode();
		}

	}
}
