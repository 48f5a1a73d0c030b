/*
 * Decides once, at construction, whether an ASUP holds command-error text instead of output:
 * IsExist is true if SYSCONFIG-A, ENVIRONMENT or LUN-CONFIGURATION contains the text is not a
 * recognized command, and missing sections count as valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Asup.Parsing
{
	public class DetermineInvalidAsupContent
	{
		public DetermineInvalidAsupContent(Dictionary<string, string> sectionsContent)
		{
			asupSections = sectionsContent;
			IsExist = CheckAsupSectionContent("SYSCONFIG-A") || CheckAsupSectionContent("ENVIRONMENT") || CheckAsupSectionContent("LUN-CONFIGURATION");
		}


		public bool IsExist { get; private set; }


		private bool CheckAsupSectionContent(string sectionName)
		{
			if (!asupSections.ContainsKey(sectionName))
			{
				return false;
			}

			return asupSections[sectionName].Contains("is not a recognized command");
		}


		private Dictionary<string, string> asupSections;
	}
}
