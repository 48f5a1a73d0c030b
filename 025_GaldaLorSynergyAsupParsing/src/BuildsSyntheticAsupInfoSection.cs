/*
 * Builds a synthetic ASUP info section from SYSCONFIG-A text. Each trimmed line is tried against a
 * table of expressions that map capture groups to key names, keeping the first value found per
 * key, while separate checks set the has_io_expansion_module and fabric_metro_cluster flags.
 * Missing sys_model and, for SC200, missing sys_version get fallback values. The keys are rendered
 * sorted as key:value lines, built on the first read of AsupInfo and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace GaldaLor.Synergy.Asup.Parsing
{
	public class BuildsSyntheticAsupInfoSection
	{

		public BuildsSyntheticAsupInfoSection(string sysConfigAContent)
		{
			this.sysConfigAContent = sysConfigAContent;

			InitializeExpressionList();
		}

		public string AsupInfo 
		{
			get {
				// Built on first access and reused afterwards; a null sysConfigAContent makes the
				// StringReader throw ArgumentNullException at that point.
				if (asupInfoSection == null) {
					asupInfoSection = BuildSyntheticAsupInfoSection();
				}

				return asupInfoSection;
			}
		}


		private string BuildSyntheticAsupInfoSection()
		{
			var foundValues = new Dictionary<string, string>();
			// Both flags default to no and are only ever switched to yes, so they are always
			// present in the output.
			foundValues.Add ("has_io_expansion_module", "no");
			foundValues.Add ("fabric_metro_cluster", "no");

			using (var reader = new StringReader(sysConfigAContent)) {
				for (; ; ) {
					string line = reader.ReadLine();
					if (line == null) {
						break;
					}

					line = line.Trim();

					FindValuesInLineUsingExpressions(foundValues, line);

					Match ioExpansionModuleMatch = Expressions.SyntheticAsupInfo.LookForIOExpansionModule.Match(line);
					if (ioExpansionModuleMatch.Success) {
						foundValues ["has_io_expansion_module"] = "yes";
					}

					bool isFabricMetroCluster = CheckIfSystemIsFabricMetroCluster (line);

					if (isFabricMetroCluster) {
						foundValues ["fabric_metro_cluster"] = "yes";
					}
				}
			}

			CreateSysModelKeyIfNotFound(foundValues);
			CreateUnknownSysVersionKeyForSC200ModelIfNotFound(foundValues);

			return RenderFoundValuesInAsupInfoFormat(foundValues);
		}

		/// <summary>
		/// Tracks the most recent host adapter line, and a switch port line counts only while the
		/// last adapter seen was FCVI. A single hit is enough, since the caller never turns the
		/// flag back to no.
		/// </summary>
		private bool CheckIfSystemIsFabricMetroCluster(string line) {
			
			Match hostAdapterChannelMatch = Expressions.SyntheticAsupInfo.HostAdapterChannel.Match(line);

			if (hostAdapterChannelMatch.Success) {
				adapterType = hostAdapterChannelMatch.Groups["adapter_type"].Value;
				switchPort = string.Empty;
			} 

			Match switchPortDetailMatch = Expressions.SyntheticAsupInfo.LookForSwitchPortDetail.Match(line);

			// adapterType is null until the first adapter line, so a switch port line before it
			// does not count.
			if (switchPortDetailMatch.Success && "FCVI".Equals(adapterType)) {
				if (switchPortDetailMatch.Success) {
					return true;
				}
			} 

			return false;
		}

		private void CreateUnknownSysVersionKeyForSC200ModelIfNotFound(Dictionary<string, string> foundValues)
		{
			// Must run after CreateSysModelKeyIfNotFound, because it reads sys_model by indexer,
			// which would throw KeyNotFoundException if the key were missing.
			if (!foundValues.ContainsKey("sys_version") && foundValues["sys_model"] == "SC200") {
				foundValues.Add ("sys_version", "unknown");
			}
		}


		/// <summary>
		/// Falls back to unknown_ plus the captured unknown model text, so unknown_sys_model X
		/// gives sys_model unknown_X, or to plain unknown_ if neither was found. The helper key is
		/// always removed so it never reaches the output.
		/// </summary>
		private void CreateSysModelKeyIfNotFound(Dictionary<string, string> foundValues)
		{
			if (!foundValues.ContainsKey ("sys_model")) {

				if (foundValues.ContainsKey ("unknown_sys_model")) {
					foundValues.Add ("sys_model", "unknown_" + foundValues ["unknown_sys_model"]);	
				} else {
					foundValues.Add ("sys_model", "unknown_");
				}

			} 
			foundValues.Remove ("unknown_sys_model");
		}


		private void FindValuesInLineUsingExpressions(Dictionary<string, string> foundValues, string line)
		{
			if (line.Equals ("System Serial Number: ASUP_WEEKLY")) { // ignore value for sys_Serialno
				return;
			}

			// Only the first expression that matches a line is applied. Capture group i goes to
			// name i-1, and if any of those names already has a value the rest of the line is
			// dropped. A second system id line therefore adds no partner values either.
			foreach (Regex expression in expressions.Keys) {
				var foundDetailsByExpression = expressions [expression];

				// Once a serial number is recorded its expression is skipped, so it cannot match
				// later lines and end the scan of a line early.
				if (foundValues.ContainsKey ("sys_serialno") && foundDetailsByExpression[0] == "sys_serialno") {
					continue;
				}

				var match = expression.Match (line);

				if (match.Success) {
					for (var i = 1; i < match.Groups.Count; i++) {
						if (foundValues.ContainsKey (foundDetailsByExpression [i - 1])) {
							return;
						}						
						foundValues [foundDetailsByExpression [i - 1]] = match.Groups [i].Value.Trim ();
					}
					return;
				}
			}
		}
	


		private static string RenderFoundValuesInAsupInfoFormat(Dictionary<string, string> foundValues)
		{
			var foundValuesString = new StringBuilder ();


			// Keys are emitted in sorted order, one key:value pair per line ending in \n; for
			// example fabric_metro_cluster:no comes before has_io_expansion_module:no.
			var sortedKeys = from key in foundValues.Keys
			                 orderby key
			                 select key;

			foreach (string foundKey in sortedKeys) {
				foundValuesString.AppendFormat("{0}:{1}\n", foundKey, foundValues[foundKey]);
			}

			return foundValuesString.ToString();
		}


		private void InitializeExpressionList()
		{
			// Each name array lists, in order, the keys for capture groups 1, 2 and onward of its
			// expression.
			expressions = new Dictionary<Regex, string[]>();
			expressions.Add(Expressions.SyntheticAsupInfo.LookForSystemIdWithPartnerDetails, new string[] { "system_id", "hostname", "p0_system_id", "p0_hostname" });
			expressions.Add(Expressions.SyntheticAsupInfo.LookForSystemIdOnly, new string[] { "system_id", "hostname" });
			expressions.Add(Expressions.SyntheticAsupInfo.LookForModelName, new string[] { "sys_model"});
			expressions.Add(Expressions.SyntheticAsupInfo.LookForUnknownSystemModel, new string[] { "unknown_sys_model"});
			expressions.Add(Expressions.SyntheticAsupInfo.LookForSystemSerialNo, new string[] { "sys_serialno" });
			expressions.Add(Expressions.SyntheticAsupInfo.LookForSystemVersion, new string[] { "sys_version", "sys_version_type" });
		}


		private string sysConfigAContent;

		private string asupInfoSection;

		private Dictionary<Regex, string[]> expressions;

		private string adapterType;

		private string switchPort;
	}
}
