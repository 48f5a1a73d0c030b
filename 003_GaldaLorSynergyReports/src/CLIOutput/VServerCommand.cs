/*
 * Builds one multi-line block of vserver CLI commands for the data-type vservers of a cluster.
 * BuildCommand stores the cluster and its filtered vservers in fields. It then runs four private
 * writers in a fixed order, each walking those vservers and appending lines to one shared
 * StringBuilder: vserver creation, NFS export policies and rules, CIFS shares, and then share
 * access-control entries. The private writers read only the fields, so they depend on BuildCommand
 * having set them first.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class VServerCommand : ICreateVServerCommand
    {
        /// <summary>
        /// These hold the state of the current BuildCommand call, and every call overwrites them.
        /// </summary>
        Cluster cluster;
        IEnumerable<VServer> vservers;

        public string BuildCommand(Cluster cluster)
        {
            StringBuilder som = new StringBuilder();

            this.cluster = cluster;
            // Where is deferred, so each writer below re-enumerates cluster.VServers and filters
            // it again.
            this.vservers = this.cluster.VServers.Where(v => v.VserverType == VServerType.data);
            // The output follows this call order, so every vserver's create line comes before the
            // commands that name it, and each share comes before its access-control lines.
            this.CreateVServer(som);
            this.CreateNFSExportsClusterMode(som);
            this.CreateCIFSShareCMode(som);
            this.CreateCIFSShareAccessControlCMode(som);
            // Trim drops the newline left by the last AppendLine; with no data vservers the result
            // is an empty string.
            return som.ToString().Trim();
        }

        private void CreateVServer(StringBuilder sb)
        {
            foreach (VServer vs in this.vservers)
            {
                // Each part ends with a space so that the optional flags below can be added
                // straight after it.
                sb.AppendFormat("vserver create -vserver {0} -rootvolume {1} -aggregate {2} -ns-switch {3} -rootvolume-security-style {4} ",
                    vs.Name, vs.RootVolume.Name, vs.RootVolume.Aggregate.Name, vs.NsSwitch, vs.RootVolume.SecurityStyle);

                if (!string.IsNullOrEmpty(vs.NmSwitch))
                    sb.AppendFormat("-nm-switch {0} ", vs.NmSwitch);
                if (!string.IsNullOrEmpty(vs.Language))
                    sb.AppendFormat("-language {0} ", vs.Language);
                // The repository flag is added only when the vserver has at least one
                // InfiniteVolume; it is the last flag, so it needs no trailing space.
                if (vs.Volumes.Where(vol => vol is InfiniteVolume).Any())
                    sb.AppendFormat("-is-repository {0}", "true");

                sb.AppendLine();
            }
        }

        private void CreateNFSExportsClusterMode(StringBuilder sb)
        {
            IEnumerable<ExportPolicyRule> rules;
            
            foreach (VServer vs in this.vservers)
            {
                //create nfs rules for default policy
                rules = vs.ExportPolicyRules.Where(pr => pr.ExportPolicy == null);
                foreach (ExportPolicyRule rule in rules)
                    this.CreateNFSExportPolicyRule(sb, vs, "default", rule);


                //create nfs export policys
                foreach (ExportPolicy policy in vs.ExportPolicies)
                {
                    // Each policy gets its create line before its own rules, which are written
                    // under the same policy name.
                    sb.AppendFormat("vserver export-policy create -vserver {0} -policyname {1}", vs.Name, policy.Name);
                    sb.AppendLine();

                    foreach (ExportPolicyRule rule in policy.NfsExportPolicyRules)
                        this.CreateNFSExportPolicyRule(sb, vs, policy.Name, rule);
                }
            }

        }

        private void CreateNFSExportPolicyRule(StringBuilder sb, VServer vserver, string policyName, ExportPolicyRule policyRule)
        {
            //policy rule requires all the fields to be set, otherwise it will be adding the invalid policy rule
            if (string.IsNullOrEmpty(policyRule.Clients) || string.IsNullOrEmpty(policyRule.Rorule) || string.IsNullOrEmpty(policyRule.Rwrule))
                return;

            sb.AppendFormat("vserver export-policy rule create -vserver {0} -policyname {1} ", vserver.Name, policyName);

            // A RuleIndex of zero or less leaves out the -ruleindex flag.
            if (policyRule.RuleIndex > 0)
                sb.AppendFormat("-ruleindex {0} ", policyRule.RuleIndex);

            sb.AppendFormat("-clientmatch {0} ", policyRule.Clients);
            sb.AppendFormat("-rorule {0} ", policyRule.Rorule);
            sb.AppendFormat("-rwrule {0}", policyRule.Rwrule);
            sb.AppendLine();
        }

        private void CreateCIFSShareCMode(StringBuilder sb)
        {
            string path;

            foreach (VServer vs in this.vservers)
            {
                foreach (Volume vol in vs.Volumes)
                {
                    foreach (CIFSShare share in vol.CIFSShares)
                    {
                        // A blank or whitespace-only FullPath becomes a quoted single space, so "
                        // " yields -path " ".
                        path = string.IsNullOrWhiteSpace(share.FullPath) ? "\" \"" : share.FullPath;
                        sb.AppendLine(string.Format(
                            "vserver cifs share create -vserver {0} -share-name {1} -path {2}",
                            vs.Name, share.Name, path));
                    }
                }
            }
        }

        private void CreateCIFSShareAccessControlCMode(StringBuilder sb)
        {
            IEnumerable<ACLEntry> acls;
            string ug;
            string rights;

            foreach (VServer vs in this.vservers)
            {
                foreach (Volume vol in vs.Volumes)
                {
                    foreach (CIFSShare share in vol.CIFSShares)
                    {
                        // This keeps entries whose user-group or rights are non-empty and drops
                        // only the exact pair Everyone with Full Control; Everyone with Read is
                        // kept.
                        acls = share.AccessControlList.AclEntries.Where(acl => (!string.IsNullOrEmpty(acl.UserGroup) || !string.IsNullOrEmpty(acl.Rights)) && (!acl.UserGroup.Equals("Everyone") || !acl.Rights.Equals("Full Control")));
                        foreach (ACLEntry acl in acls)
                        {
                            // "Domain Users" is wrapped in quotes, while rights have their spaces
                            // turned into underscores, so "Full Control" becomes Full_Control.
                            ug = acl.UserGroup.Contains(" ") ? "\"" + acl.UserGroup + "\"" : acl.UserGroup;
                            rights = acl.Rights.Contains(" ") ? acl.Rights.Replace(" ", "_") : acl.Rights;
                            sb.AppendLine(string.Format(
                                "vserver cifs share access-control create -vserver {0} -share {1} -user-or-group {2} -permission {3}",
                                vs.Name, share.Name, ug, rights));
                        }
                    }
                }
            }
        }
    }
}
