/*
 * Builds an ExportPolicyRule in the scenario model from each XML row of an export policy rule
 * section. The base class supplies asupRows, and each row's vserver is looked up by name. Rows
 * naming an unknown vserver are dropped. Otherwise the rule's policy is found or created under
 * that vserver before the rule is built from the row's tag values.
 */
using System;
using System.Linq;
using System.Xml;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseExportPolicyRuleToSM : ParseAsupXmlSectionsToSM
    {
        #region Constructors
        public ParseExportPolicyRuleToSM(AsupToSMParser parser, string content)
            : base(parser, content)
        {
            foreach (XmlNode node in asupRows)
            {
                 this.ExtractExportPolicyRule(node);
            }
        }
        #endregion

        #region ExportPolicyInfo
        private void ExtractExportPolicyRule(XmlNode node)
        {
            string vserverName = FindTagValueFromNode("exportPolRule_vserver", node);
            string policyName = FindTagValueFromNode("exportPolRule_policyname", node);
            string ruleIdx = FindTagValueFromNode("exportPolRule_ruleindex", node);
            string rorule = FindTagValueFromNode("exportPolRule_rorule", node);
            string rwrule = FindTagValueFromNode("exportPolRule_rwrule", node);
            string clientmatch = FindTagValueFromNode("exportPolRule_clientmatch", node);

            VServer vserver = FindVServer(vserverName);

            // Rules for a vserver that is not in the model are skipped without error.
            if (vserver == null)
            {
                return;
            }

            ExportPolicy policy = CreateExportPolicyIfNotExist(vserver, policyName);
            // The name suffix is one more than the rules already in NfsExportPolicyRules; for
            // example, policy "default" holding 2 rules gives "default_3".
            int ruleCount = policy.NfsExportPolicyRules.Count;

            // An empty rule index becomes 0, and a non-numeric one makes Convert.ToInt32 throw.
            ExportPolicyRule rule = new ExportPolicyRule
            {
                Model = ScenarioModel,
                VServer = vserver,
                ExportPolicy = policy,
                Name = policy.Name + "_" + (ruleCount + 1),
                Rorule = rorule,
                Rwrule = rwrule,
                RuleIndex = string.IsNullOrEmpty(ruleIdx) ? 0 : Convert.ToInt32(ruleIdx),
                Clients = clientmatch
            };
        }

        private ExportPolicy CreateExportPolicyIfNotExist(VServer vserver, string policyName)
        {
            // Policies match on vserver name and policy name, not on object identity;
            // SingleOrDefault throws if more than one matches.
            ExportPolicy policy = ScenarioModel.OfType<ExportPolicy>()
                        .Where(p => p.VServer.Name.Equals(vserver.Name) && p.Name.Equals(policyName))
                        .SingleOrDefault();

            if (policy == null)
            {
                // A missing policy is created with only its vserver, name and model set.
                ExportPolicy newPolicy = new ExportPolicy()
                {
                    VServer = vserver,
                    Name = policyName,
                    Model = ScenarioModel
                };                
                return newPolicy;
            }
            return policy;
        }

        private VServer FindVServer(string vserverName)
        {
            // Returns null when no vserver has the name; with duplicate names, the first in model
            // order is used.
            return ScenarioModel.OfType<VServer>().Where(v => v.Name.Equals(vserverName)).FirstOrDefault();
        }

        #endregion
    }
}
