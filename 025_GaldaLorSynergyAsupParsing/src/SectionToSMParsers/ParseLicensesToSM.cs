using System;
using System.Linq;
using System.Xml;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
	/// <summary>
	/// Records which license packages are present and gives that set to every cluster in the
	/// scenario.
	/// </summary>
	public class ParseLicensesToSM : ParseAsupXmlSectionsToSM
    {
		private OptionDictionary licenses;

		public ParseLicensesToSM(AsupToSMParser parser, string content) : base(parser, content)
        {
			foreach (var node in asupRows)
            {
				ExtractLicenseFromNode(node);
            }

			AssignLicensesToCluster();
        }

		private void AssignLicensesToCluster()
        {
            // If there are no rows, the dictionary is never created, and the clusters keep the
            // licenses they had.
            if (licenses == null)
            {
                return;
            }

            foreach (Cluster c in Parser.ScenarioModel.OfType<Cluster>())
            {
                if (licenses.ContainsKey("base"))
                {
                    // The "base" key matches only because package names are lower-cased when they
                    // are stored.
                    c.LicenseCode = licenses["base"];
                }
                // Every cluster gets the same dictionary instance, so a change made through one
                // cluster shows in all of them.
                c.Licenses = licenses;
            }
		}

		private void ExtractLicenseFromNode(XmlNode node)
		{
			var package = FindTagValueFromNode("package", node);

			if (licenses == null)
			{
				licenses = new OptionDictionary();
			}

			// The package name is lower-cased. Example: "NFS" and "nfs" both end up as the single
			// key "nfs".
			licenses[package.ToLower()] = "XXXXXXX"; // ContentScanner does not include the license code in a license dump. If we set the value of a license to a consistent value (in this case, "XXXXXXX"),
			// then we will know of the license's presence and that it's consistent with its value in the original license dump.
		}
    }
}
