/*
 * Generates a rule name made of the policy name, an underscore and a number, such that no existing
 * NFS export rule in the policy already uses it.
 */
using System.Linq;

namespace GaldaLor.Synergy.Model.Things
{
    public static class DetermineNewExportPolicyRuleName
    {
        public static bool IsDuplicatedPolicyRuleName(ExportPolicy policy, string policyRuleName)
        {
            // SingleOrDefault throws InvalidOperationException when two or more rules already
            // share the name, instead of reporting a duplicate.
            if (policy.NfsExportPolicyRules.Where((r) => r.Name == policyRuleName).SingleOrDefault() != null)
            {
                return true;
            }
            return false;
        }

        public static string DeterminePolicyRuleName(ExportPolicy policy)
        {
            var ruleCount = policy.NfsExportPolicyRules.Count;
            var candidateRuleName = string.Format("{0}_{1}", policy.Name, ruleCount + 1);
            // With two rules named P_1 and P_3, the first candidate is P_3. P_3 is then tried
            // again, and P_4 is returned.
            while (IsDuplicatedPolicyRuleName(policy, candidateRuleName))
            {
                ruleCount++;
                candidateRuleName = string.Format("{0}_{1}", policy.Name, ruleCount);
            }
            return candidateRuleName;
        }
    }
}
