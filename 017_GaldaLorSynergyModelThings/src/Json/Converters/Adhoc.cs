/*
 * Converts several model values to JSON and back for the population framework. The aggregate
 * converter writes only a reference object and refuses to read one. Two enum converters map each
 * value to a fixed string and back, and throw on anything outside their cases. The drive converter
 * writes drive type, speed and two capacities as a small object, then rebuilds a DriveSummary from
 * the same keys.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using static GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson;

namespace GaldaLor.Synergy.Model.Things.Json.Converters
{
	#region 5.2+ structured aggregate names

	[ForManualConversionOnly("pointers to other parts of the model")]
	public class AggregateConverter : PopulatorBase<Aggregate, JsonObject>
	{
		public override JsonObject ConvertFieldForJson(Aggregate member, IJsonPopulationSettings settings)
		{
			if( member == null ) return null;
			// UI tables get just the id; every other output mode gets the full reference object.
			switch( FieldTargetMode )
			{
				case OutputMode.UITable:
					return new
					{
						id = member.GetName()
					}.ToJsonObject();

				default:
					return new
					{
						id = member.GetName(),
						defaultname = member.DefaultName,
						member.Identifier,
						displayname = Properties.Resources.ForReferenceOnly,
						isTradVol = member.IsTradVolume
					}.ToJsonObject();
			}
		}

		public override Aggregate ConvertJsonForField(JsonObject value, IJsonPopulationSettings settings)
		{
			// An aggregate cannot be populated from JSON; any attempt throws.
			throw new System.InvalidOperationException("read only");
		}
	}

	public class LunMappingStyleConverter : PopulatorBase<Lun.LunMappingStyle, string>
	{
		public override string ConvertFieldForJson(Lun.LunMappingStyle value, IJsonPopulationSettings settings)
		{
			switch( value )
			{
				case Lun.LunMappingStyle.IGROUP_MAPPED_LUN:
					return "igroup_mapped_lun";
				case Lun.LunMappingStyle.SNAPDRIVE_FOR_UNIX:
					return "snapdrive_for_unix";
				case Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS:
					return "snapdrive_for_windows";
				case Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS_MSCS:
					return "snapdrive_for_windows_mcs";
				default:
					// Enum values without a case here throw instead of writing an unknown string.
					throw new System.NotImplementedException(value.ToString());
			}
		}

		public override Lun.LunMappingStyle ConvertJsonForField(string value, IJsonPopulationSettings settings)
		{
			// Matching is case-sensitive, so only the exact strings listed below are accepted.
			switch( value )
			{
				case "igroup_mapped_lun":
					return Lun.LunMappingStyle.IGROUP_MAPPED_LUN;
				case "snapdrive_for_unix":
					return Lun.LunMappingStyle.SNAPDRIVE_FOR_UNIX;
				case "snapdrive_for_windows":
					return Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS;
				case "snapdrive_for_windows_mcs":
					return Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS_MSCS;
			}

			// The unmatched string is carried as the inner exception's message.
			throw new System.ArgumentOutOfRangeException("unknown lun mapping style", new System.Collections.Generic.KeyNotFoundException(value));
		}
	}

	public class AggregateTypeConverter : PopulatorBase<AggregateType, string>
	{
		public override string ConvertFieldForJson(AggregateType value, IJsonPopulationSettings settings)
		{
			switch( value )
			{
				case AggregateType.Large64Bit:
					return "64bit";
				case AggregateType.Standard32Bit:
					return "32bit";
				case AggregateType.VolumeGroup:
					return "VolumeGroup";
				default:
					throw new System.NotImplementedException(value.ToString());
			}
		}

		public override AggregateType ConvertJsonForField(string value, IJsonPopulationSettings settings)
		{
			switch( value )
			{
				case "32bit":
					return AggregateType.Standard32Bit;
				case "64bit":
					return AggregateType.Large64Bit;
				case "VolumeGroup":
					return AggregateType.VolumeGroup;
			}

			// For example, "64BIT" lands here because only "64bit" matches.
			throw new System.ArgumentOutOfRangeException("unknown aggregate type", new System.Collections.Generic.KeyNotFoundException(value));
		}
	}

	[ForManualConversionOnly("aggregate drive intent")]
	public class AggregateIntendedDriveCapacityConverter : PopulatorBase<DriveSummary, JsonObject>
	{
		public override JsonObject ConvertFieldForJson(DriveSummary value, IJsonPopulationSettings settings)
		{
			if( value == null ) return null;
			return new
			{
				drivetype = value.DriveType.ToString().ToLower(),
				krpm = value.RotationalSpeed_kRPM,
				rightsized_GiB = value.RightSizedCapacity.Value,
				raw_GB = value.RawMarketingCapacity.Value
			}.ToJsonObject();
		}

		public override DriveSummary ConvertJsonForField(JsonObject ob, IJsonPopulationSettings settings)
		{
			if( ob == null ) return null;
			// Throws if "drivetype" is not a name in DriveType.
			var driveType = (DriveType)System.Enum.Parse(typeof(DriveType), (string)ob["drivetype"], true);
			var rightSizedCapacity = GetDecimal(ob, "rightsized_GiB");
			var rightSizedCapacity1 = GetDecimal(ob, "rightsized_GiB");
			var rawMarketingCapacity = GetDecimal(ob, "raw_GB");
			return new DriveSummary(driveType, GetDecimal(ob, "krpm"), rawMarketingCapacity, rightSizedCapacity, rightSizedCapacity1);
		}

		private static decimal GetDecimal(JsonObject json, string fieldName)
		{
			// ChangeType turns whatever numeric form the JSON value holds into decimal, so an
			// integer such as 15 reads as 15m.
			return ((decimal)System.Convert.ChangeType(json[fieldName], typeof(decimal)));
		}
	}

	#endregion
}
