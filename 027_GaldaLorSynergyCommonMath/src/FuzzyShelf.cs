namespace GaldaLor.Synergy.CommonMath
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// A logical model for grouping drives that are physically in the same shelf.
	/// </summary>
	[Serializable]
	public class FuzzyShelf
	{
		public string Name { get; set; }

		public int SlotCount { get; set; }


		/// <summary>
		/// Returns a <see cref="string"/> that represents the current <see cref="FuzzyShelf"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="string"/> that represents the current <see cref="FuzzyShelf"/>.
		/// </returns>
		public override string ToString()
		{
			return string.Format("{0}  (Capacity:  {1:F0})", this.Name, this.SlotCount);
		}


		/// <summary>
		/// Compares the specified object against this instance.
		/// </summary>
		/// <param name="obj">
		/// The <see cref="object"/> to compare.
		/// </param>
		/// <returns>
		/// <c>true</c> if the parameter is a <see cref="FuzzyShelf"/> and has identical values
		/// as this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj is FuzzyShelf)
			{
				// Equality is delegated to the nested comparer so that Equals and GetHashCode use
				// the same rules.
				return new FuzzyShelfComparer().Equals(this, obj as FuzzyShelf);
			}
			return false;
		}


		/// <summary>
		/// Gets a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code.
		/// </returns>
		public override int GetHashCode()
		{
			return new FuzzyShelfComparer().GetHashCode(this);
		}


		public class FuzzyShelfComparer : IEqualityComparer<FuzzyShelf>
		{
			public bool Equals(FuzzyShelf shelf1, FuzzyShelf shelf2)
			{
				if (shelf1 == null && shelf2 == null)
				{
					return true;
				}
				else if (shelf1 == null || shelf2 == null)
				{
					return false;
				}

				if (shelf1.Name == null && shelf2.Name != null)
				{
					return false;
				}

				// Both names null count as the same shelf; the earlier check already rules out a
				// null first name when the second is set, so Equals is only called on a non-null
				// name here.
				bool isPartOfSameShelf = (shelf1.Name == null && shelf2.Name == null) || shelf1.Name.Equals(shelf2.Name);
				bool isSameRow = shelf1.SlotCount == shelf2.SlotCount;
				return (isSameRow && isPartOfSameShelf);
			}


			public int GetHashCode(FuzzyShelf obj)
			{
				// Must stay consistent with Equals: a null name hashes the same as any other null
				// name, and shelves with equal name and slot count always get equal hashes.
				return (obj.Name ?? "(null)").GetHashCode() ^ (obj.SlotCount.GetHashCode() >> 3);
			}
		}
	}
}
