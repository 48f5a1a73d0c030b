/*
 * Immutable value of a drive's raw marketing capacity, rotational speed and drive type, taken from
 * a DriveSummary. Two instances are equal only when all three match.
 */
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public class DriveSizeAndSpeed
	{
		readonly decimal size;
		readonly decimal speed;
		readonly DriveType type;

		public decimal Size { get { return size; } }
		
		public decimal Speed { get { return speed; } }
		
		public DriveType Type { get { return type; } }

		public static DriveSizeAndSpeed From(DriveSummary summary)
		{
			return new DriveSizeAndSpeed(summary.RawMarketingCapacity.Value, summary.RotationalSpeed_kRPM, summary.DriveType);
		}

		public DriveSizeAndSpeed(decimal size, decimal speed, DriveType type)
		{
			this.size = size;
			this.speed = speed;
			this.type = type;
		}

		public override bool Equals(object obj)
		{
			var other = obj as DriveSizeAndSpeed;
			return other != null && other.size == size && other.speed == speed && other.type.Equals(type);
		}

		public override int GetHashCode()
		{
			// Drive type is left out of the hash; this stays consistent with Equals, since equal
			// objects always share size and speed.
			int hash = 23 + size.GetHashCode();
			hash *= 29;
			hash += speed.GetHashCode();
			return hash;
		}
	}
}
