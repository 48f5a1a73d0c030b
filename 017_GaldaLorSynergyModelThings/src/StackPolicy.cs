/*
 * Validates a storage stack against three rules: all shelves share one connection type that
 * matches the stack's own type, the shelf count stays within the stack's maximum, and the total
 * drive count stays within a per-type limit. Check runs these in that order and stops at the first
 * failure. CheckShelfTypes uses the ShelfConnectionTypes dictionary as scratch state, clearing and
 * refilling it on every call, so after a call it holds only the types found in the last stack
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Things
{
	[Obsolete("Likely to be deleted. If you need these methods, move them elsewhere.")]
	[Serializable]
    public class StackPolicy : Policy
    { 
	   #region Aspect support

	   /// <summary>
	   /// Used as a set of distinct connection types, each key mapping to itself; only this class
	   /// can replace the dictionary.
	   /// </summary>
	   private Dictionary<ShelfConnectionType, ShelfConnectionType> _shelfConnectionTypes;

	   public Dictionary<ShelfConnectionType, ShelfConnectionType> ShelfConnectionTypes
	   {
		   get
		   {
			   return _shelfConnectionTypes;
		   }

		   private set
		   {
			   _shelfConnectionTypes = value;
		   }
	   }
	   #endregion
	   
        public StackPolicy()
            : base()
        {
            ShelfConnectionTypes = new Dictionary<ShelfConnectionType,ShelfConnectionType>();
        }

        public bool Check(Stack stack)
        {
            return CheckShelfTypes(stack) && CheckShelfCount(stack) && CheckDriveCount(stack);
        }

        public bool CheckShelfTypes(Stack stack)
        {
            // Cleared first so types seen in an earlier stack do not count toward this one.
            this.ShelfConnectionTypes.Clear();

            foreach (Shelf s in stack.Shelves)
            {
                try
                {
                    // If this lookup throws ArgumentNullException, the whole check returns false
                    // at once without looking at later shelves.
                    ShelfConnectionType shelfConnectionType = s.ShelfModelIfKnown.GetConnectionType();
                    if (!this.ShelfConnectionTypes.ContainsKey(shelfConnectionType))
                    {
                        this.ShelfConnectionTypes.Add(shelfConnectionType, shelfConnectionType);
                    }
                }
                catch (ArgumentNullException)
                {
                    return false;
                }
            }

            // With no shelves nothing can conflict, so an empty stack passes; two distinct types,
            // such as SAS and SATA shelves mixed, fail; a single type passes only if it equals
            // stack.Type.
            if (this.ShelfConnectionTypes.Count < 1)
            {
                return true;
            }
            else if (this.ShelfConnectionTypes.Count > 1)
            {
                return false;           // only one connection type is allowed within a single stack
            }
            else
            {
                return this.ShelfConnectionTypes.ContainsKey(stack.Type);
            }
        }

        public bool CheckShelfCount(Stack stack)
        {
            // A count equal to MaxShelves passes; only exceeding it fails.
            return stack.Shelves.Count <= stack.MaxShelves;
        }

        private int GetDriveCount(Stack stack)
        {
            int driveCount = 0;
            foreach (Shelf s in stack.Shelves)
            {
                driveCount += s.Drives.Count;
            }

            return driveCount;
        }

        /// <summary>
        /// Sums drives over every shelf and then applies the per-type limit; the two-argument
        /// overload lets a caller test any count directly.
        /// </summary>
        public bool CheckDriveCount(Stack stack)
        {
            int driveCount = this.GetDriveCount(stack);
            return this.CheckDriveCount(stack, driveCount);
        }

        public bool CheckDriveCount(Stack stack, int count)
        {
            // The limit follows stack.Type, not the shelves: 84 drives for SATA and 240 for SAS,
            // so 90 drives on a SATA stack fails; any other type throws NotImplementedException,
            // which Check does not catch.
            switch (stack.Type)
            {
                case ShelfConnectionType.SATA:
                    return count <= 84;

                case ShelfConnectionType.SAS:
                    return count <= 240;

                default:
                    throw new NotImplementedException("unknown shelf connection type");
            }
        }
    }
}
