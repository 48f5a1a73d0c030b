using System;
using System.Reflection;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
	/// This class allows the class it is composed in to know where shelves live inside a rack. 
	[Serializable]
	[Obsolete("Use IHaveRackPosition interface.")]
	public class RackPosition
	{
		private int rackNumber;

		private int positionInRack;

		/// Creates an instance of RackPosition that has position 0 in rack 0.
		public RackPosition()
		{
			rackNumber = 0;
			positionInRack = 0;
		}

		/// Creates an instance of RackPosition that has position positionInRack in rack rackNumber.
		/// Number of rack 
		/// Position inside rack
		public RackPosition(int rackNumber, int positionInRack)
		{
			this.rackNumber = rackNumber;
			this.positionInRack = positionInRack;
		}

		/// Number of rack
		public int RackNumber
		{
			get { return rackNumber; }
		}

		/// Position of shelf in rack 
		public int PositionInRack
		{
			get { return positionInRack; }
		}

		/// True if the position is set in the rack; otherwise, it will be false.
		public bool IsSet
		{
			// Position 0 is the "not placed" marker, so a shelf at position 0 reads as unset
			// whatever its rack number is.
			get { return positionInRack != 0; }
		}

		/// Adds position postionInRack to this instance and it adds this instance to the rack rackNumber.
		/// rack number 
		/// position inside the rack 
		public void Place(int rackNumber, int positionInRack)
		{
			this.rackNumber = rackNumber;
			this.positionInRack = positionInRack;
		}

		/// Makes this instance not be in a rack anymore.
		public void UnPlace()
		{
			// Resetting both fields to zero returns the instance to the same state as the
			// parameterless constructor, so IsSet becomes false.
			positionInRack = 0;
			rackNumber = 0;
		}

		private void ContractInvariantMethod()
		{
		}

		/// Method to convert legacy properties to the new rack position properties
		public static void ExtractOldRackPositionToNewProperties(IHaveRackPosition modelPart)
		{
			// The legacy value is reached by name through reflection, so the part must still
			// expose a property called "RackPosition" of type RackPosition.
			PropertyInfo rackProperty = CachingPropertyInfoGetter.DefaultInstance.GetPropertyInfo(modelPart, "RackPosition");
			var rackPosition = (RackPosition) rackProperty.GetValue(modelPart, null);
			if (rackPosition == null)
			{
				return;
			}
			// Values already set on the new properties take precedence; only a zero counts as
			// missing and gets the legacy value.
			if (modelPart.RackNumber == 0)
			{
				modelPart.RackNumber = rackPosition.rackNumber;
			}
			if (modelPart.PositionInRack == 0)
			{
				modelPart.PositionInRack = rackPosition.positionInRack;
			}
			// Clearing the legacy property afterwards means a second run finds null and returns
			// early, so the conversion happens at most once.
			rackProperty.SetValue(modelPart, null, null);
		}
	}
}
