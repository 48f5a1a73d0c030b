/*
 * Holds the key names used for JSON elements describing a system, its HA groups, shelves, drives
 * and cards, each as a public static read-only string. The names are grouped by the element they
 * describe. Several share the same text, such as "count" and "description", so a key is told apart
 * only by the element it sits in.
 */
using System;

namespace GaldaLor.Synergy.Model.Translation
{
	public class JsonModelConstants
	{
		public static readonly String HaGroupTopLevelElementName = "hagroups";
		public static readonly String BomElementName = "_x_bom";
		public static readonly String EnvironmentalModelCalculationsElementName = "_x_calculations";
		public static readonly String SysModelAndSuffixAsSingleValue = "_model";
		public static readonly String SysModelWithoutConfigSuffix = "system_model";
		public static readonly String SysModelConfigDesc = "configuration";
		public static readonly String SysVersionAndModeAsSingleValue = "_version";
		public static readonly String SysVersionWithoutMode = "version";
		public static readonly String SysVersionMode = "is_clustered";
		public static readonly String SysNeedsDedicatedRootAggregateConfig = "_dedicated_root_aggregate";
		public static readonly String SysSpareLevelConfig = "_spare_allocation_strategy";
		public static readonly String SystemElementName = "system";

		public static readonly String ShelfElementName = "shelves";
		public static readonly String ShelfCountElementName = "count";
		public static readonly String ShelfModelElementName = "shelf_model";
		public static readonly String ShelfDescriptionElementName = "description";
		public static readonly String ShelfIsEmbeddedElementName = "_isembedded";

		/// <summary>
		/// Each template takes one format argument in place of {0}; for example,
		/// String.Format(ShelfDriveCountTemplate, 2) gives "drive2count".
		/// </summary>
		public static readonly String ShelfDriveCountTemplate = "drive{0}count";
		public static readonly String ShelfDriveModelTemplate = "drive{0}model";
		public static readonly String ShelfDriveRawGbTemplate = "drive{0}rawgb";

		/// <summary>
		/// Names for a drives array element and for the fields of each entry in it.
		/// </summary>
		public static readonly String ShelfDriveArrayElementName = "drives";
		public static readonly String ShelfDriveArrayModelElementName = "drive_model";
		public static readonly String ShelfDriveArrayCountElementName = "count";
		public static readonly String ShelfDriveArrayRawGBElementName = "rawgb";
		public static readonly String ShelfDriveArrayDescriptionElementName = "description";

		public static readonly String CardElementName = "cards";
		/// <summary>
		/// Has the same "count" text as the shelf and drive-array count keys.
		/// </summary>
		public static readonly String CardCountElementName = "count";
		public static readonly String CardModelElementName = "card_model";
		public static readonly String CardDescriptionElementName = "description";
	}

}
