using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
	/// <summary>
	/// Pool of settings to store user settings and other setting related things.
	/// </summary>
	public class StorageWorkbenchSettings
	{
		/// <summary>
		/// Keyed by StorageSystem.Identifier rather than the system object, so settings survive a
		/// system instance being rebuilt with the same identifier.
		/// </summary>
		public AggregateBuildSettingDictionary<Guid, AutoAggregateBuildSetting> UserWantsAutoAggrBuildForSystem { get; set; }

		/// <summary>
		/// Raised with the affected StorageSystem as sender, not this settings object, so listeners
		/// can tell which system changed.
		/// </summary>
		public event PropertyChangedEventHandler SettingChanged;

		/// <summary>
		/// User set to build root aggregate for imported
		/// </summary>
		/// <param name="system"></param>
		/// <param name="autoBuild"></param>
		public void SetAutoAggrBuild(StorageSystem system, AutoAggregateBuildSetting autoBuild)
		{
			// Keys.Contains is checked first so an existing entry is overwritten instead of Add
			// throwing on a duplicate key.
			if (UserWantsAutoAggrBuildForSystem.Keys.Contains(system.Identifier))
			{
				UserWantsAutoAggrBuildForSystem[system.Identifier] = autoBuild;
			}
			else
			{
				UserWantsAutoAggrBuildForSystem.Add(system.Identifier, autoBuild);
			}
			// Copying the delegate to a local before the null check avoids a race if the last
			// subscriber detaches between check and call.
			var handler = SettingChanged;
			if (handler != null)
			{
				handler(system, new PropertyChangedEventArgs("UserWantsAutoAggrBuildForSystem"));
			}
		}

		/// <summary>
		/// User unset to build root aggregate for imported
		/// </summary>
		/// <param name="system"></param>
		public void RemoveAutoAggrBuild(StorageSystem system)
		{
			// Removing an absent identifier is a no-op, but the change event is still raised.
			UserWantsAutoAggrBuildForSystem.Remove(system.Identifier);
			var handler = SettingChanged;
			if (handler != null)
			{
				handler(system, new PropertyChangedEventArgs("UserWantsAutoAggrBuildForSystem"));
			}
		}

		/// <summary>
		/// Never returns null: an unknown system gets a fresh setting with AutoAggregateBuild
		/// false, which is not stored, so changing it has no effect.
		/// </summary>
		public AutoAggregateBuildSetting GetSystemAutoAggrBuildSetting(StorageSystem system)
		{
			if (UserWantsAutoAggrBuildForSystem.Keys.Contains(system.Identifier))
			{
				return UserWantsAutoAggrBuildForSystem[system.Identifier];
			}
			else
			{
				return new AutoAggregateBuildSetting() { AutoAggregateBuild = false };
			}
		}

		public StorageWorkbenchSettings()
		{
			this.UserWantsAutoAggrBuildForSystem = new AggregateBuildSettingDictionary<Guid, AutoAggregateBuildSetting>();
		}
	}
}
