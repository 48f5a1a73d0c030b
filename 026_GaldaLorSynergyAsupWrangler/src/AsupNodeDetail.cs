/*
 * Node-level ASUP metadata filled from a JSON object. AutoJson copies each attributed property
 * from the JSON field named in its attribute. Weekly ASUPs also take their HA partner's system ID
 * and host name from the nested ha_group object. They then append themselves to the list passed to
 * the constructor, so several instances can collect into one caller-owned list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public partial class AsupNodeDetail : IPopulateJsonObject
	{
		public AsupNodeDetail ( List<AsupNodeDetail> asupDetails )
		{
			this.asupDetails = asupDetails;
		}

		private List<AsupNodeDetail> asupDetails;

		[AutoJson.FieldName ( "asup_id" )]
		public String AsupId { get; set; }

		[AutoJson.FieldName ( "asup_subject" )]
		public String AsupSubject { get; set;}

		[AutoJson.FieldName ( "asup_type" )]
		public String AsupType { get; set; }

		[AutoJson.FieldName ( "asup_gen_date" )]
		public String AsupGenerationDate { get; set; }

		[AutoJson.FieldName ( "sys_version" )]
		public String SystemVersion { get; set; }

		[AutoJson.FieldName ( "sys_operating_mode" )]
		public String SystemOperatingMode { get; set; }

		[AutoJson.FieldName ( "hostname" )]
		public String HostName { get; set; }

		[AutoJson.FieldName ( "sys_domain" )]
		public String SystemDomain { get; set; }

		[AutoJson.FieldName ( "cluster_name" )]
		public String ClusterName { get; set; }

		[AutoJson.FieldName ( "asup_content_list" )]
		public String AsupContentListURL { get; set; }

		[AutoJson.FieldName ( "asup_object_list" )]
		public String AsupObjectListURL { get; set; }

		[AutoJson.FieldName ( "system_id" )]
		public String SystemId { get; set; }

		[AutoJson.FieldName ( "sys_serial_no" )]
		public String SystemSerialNumber { get; set; }

		[AutoJson.FieldName ( "sys_model" )]
		public String SystemModel { get; set; }

		[AutoJson.FieldName ( "sys_top_domain" )]
		public String SystemTopDomain { get; set; }

		/// <summary>
		/// Of these three, only PartnerHostname and PartnerSystemId are assigned by
		/// LoadStateFromJsonObject.
		/// </summary>
		public String PartnerHostname { get; set; }
		public String PartnerSystemId { get; set; }
		public String PartnerSystemSerialNumber { get; set; }

		public void LoadStateFromJsonObject ( JsonObject json, IJsonPopulationSettings settings )
		{
			AutoJson.LoadStateFromJsonObject(this, json, settings);
			
			// The check is case-sensitive and matches anywhere in the subject, so "x WEEKLY_LOG"
			// qualifies; other ASUPs are populated but never added to the list.
			if ( AsupSubject.Contains ("WEEKLY_"))
			{
				var jsonHaGroup = json ["ha_group"] as JsonObject;

				// Each partner field is copied only when its key is present, so a missing key
				// leaves that property unchanged.
				if ( jsonHaGroup.ContainsKey("partner_system_id"))
				{
					this.PartnerSystemId = (string) jsonHaGroup["partner_system_id"];
				}

				if ( jsonHaGroup.ContainsKey("partner_hostname"))
				{
					this.PartnerHostname = (string) jsonHaGroup["partner_hostname"];
				}

				asupDetails.Add (this);
			}
		}
	}
}
