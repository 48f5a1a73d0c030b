using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using GaldaLor.Synergy.Core.ModelSupport;

using DM = GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
	/// <summary>
	/// Groups shelf to multiple shelf of same type connecting to storage, for same storage system.
	/// In storage work bench, sizing of shelf group is required as we do not maintain system to shelf relation as root model object.
	/// Its recommended to move shelf as root model object, after the requirement on having to move from one storage system to another.
	/// </summary>
	public class ShelfGroup
	{
		/// <summary>
		/// Shelf model plus drive mix; both the group name and equality derive from it, so it must
		/// be set before use.
		/// </summary>
		public ShelfConfigProxy Drive { get; set; }
		public StorageSystem StorageSystem { get; set; }
		/// <summary>
		/// Left null by the constructor; NumberOfShelves and GetNumberOfDisks throw until a caller
		/// assigns it.
		/// </summary>
		public ObservableCollection<Shelf> Shelves { get; set; }

		/// <summary>
		/// Identity of the group within a system; two groups with the same shelf name and drive
		/// description compare equal.
		/// </summary>
		public string ShelfGroupUniqueName
		{
			get { return string.Format("{0} {1}", Drive.ShelfRow.ShelfName, Drive.Description); }
		}

		public string ShelfModelName
		{
			get { return Drive.ShelfRow.ShelfName; }
		}

		public ShelfGroup(ShelfConfigProxy drive, StorageSystem storageSystem)
		{
			this.StorageSystem = storageSystem;
			this.Drive = drive;
		}

		/// <summary>
		/// Number of shelves in the shelf group.
		/// </summary>
		public int NumberOfShelves
		{
			get
			{
				return this.Shelves.Count;
			}
		}

		/// <summary>
		/// Lists every drive the shelf model can hold, not just the drives present in the group,
		/// each paired with this group's shelf row.
		/// </summary>
		public IEnumerable<ShelfConfigProxy> GetCompatibleDrivesSupported()
		{
			foreach (var driveSuit in Drive.ShelfRow.GetBoundShelfDriveRows())
			{
				yield return new ShelfConfigProxy(driveSuit.DriveRow, Drive.ShelfRow);
			}
		}

		/// <summary>
		/// Validate if the shelf group equals to current shelf group object.
		/// </summary>
		/// <returns></returns>
		public override Boolean Equals(object obj)
		{
			// Exact type match, so a subclass instance never equals a ShelfGroup even with the
			// same system and name.
			return obj != null && obj.GetType() == typeof(ShelfGroup) && this.Equals((ShelfGroup)obj);
		}

		public Boolean Equals(ShelfGroup other)
		{
			// Throws if StorageSystem is null on this instance or other is null.
			return this.StorageSystem.Equals(other.StorageSystem) && this.ShelfGroupUniqueName == other.ShelfGroupUniqueName;
		}

		public override int GetHashCode()
		{
			// Built from the same two values as Equals so equal groups hash alike; changing Drive
			// or StorageSystem after insertion into a hash set loses the entry.
			return (this.StorageSystem).GetHashCode() ^ (this.ShelfGroupUniqueName).GetHashCode();
		}

		/// <summary>
		/// Get number of disks in all the shelf.
		/// </summary>
		/// <returns></returns>
		public int GetNumberOfDisks()
		{
			// Empty shelves contribute zero; an empty collection gives zero.
			return Shelves.ToList().Sum(s => s.Drives.Count);
		}
	}
}
