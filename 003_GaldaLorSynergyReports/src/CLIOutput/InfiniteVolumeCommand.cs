/*
 * Writes commands for a cluster's infinite volumes. It first writes a volume create line for each
 * infinite volume with a positive provisioned size, followed by its snapshot reserve. It then
 * writes create and initialize lines for the replication relationships that end at each infinite
 * volume. BuildCommand stores the cluster in a field before both steps, and their order puts all
 * volume lines ahead of the replication lines. Each optional-flag helper returns either an empty
 * string or text starting with a space, so the pieces join directly into the create command.
 */
using System.Linq;
using System.Text;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class InfiniteVolumeCommand
    {
        Cluster cluster;

        public string BuildCommand(Cluster cluster)
        {
            StringBuilder sb = new StringBuilder();
            this.cluster = cluster;

            CreateInfiniteVolume(sb);
            CreateSnapMirror(sb);

            return sb.ToString().Trim();
        }

        private void CreateInfiniteVolume(StringBuilder sb)
        {
            // Infinite volumes with a size of zero get no create line, but they still reach the
            // replication step below.
            IEnumerable<Volume> infiVols = cluster.VServers.SelectMany(vs => vs.Volumes)
                .Where(vol => vol is InfiniteVolume && ((InfiniteVolume)vol).ProvisionedSize_Bytes > 0);

            if (infiVols.Count() > 0)
            {
                infiVols.ToList().ForEach(volume =>
                {
                    // When the volume needs advanced privilege, its create and reserve lines are
                    // wrapped between "set -privilege advanced" and "set -privilege admin", so the
                    // session returns to admin after each such volume.
                    bool requiresAdvancedPrivilege = IsAdvancedPrivilegeRequired(volume as InfiniteVolume);
                    
                    if(requiresAdvancedPrivilege)
                        sb.AppendLine("set -privilege advanced");

                    string ivsCommand = string.Format("volume create -vserver {0} -volume {1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}",
                    volume.VServer.Name, 
                    volume.Name, 
                    GetVolSizeSetting(volume),
                    SecurityStyleCMode(volume), 
                    JunctionPath(volume), 
                    NVFailOption(volume), 
                    ExportPolicy(volume),
                    SnapDiff((volume as InfiniteVolume)), 
                    NamespaceAggregate((volume as InfiniteVolume)), 
                    MaxNamespaceConstituentSize((volume as InfiniteVolume)),
                    MaxDataConstituentSize((volume as InfiniteVolume)), 
                    NSMirrorAggrList((volume as InfiniteVolume)));
                    
                    sb.AppendLine(ivsCommand);

                    // The snapshot reserve goes in its own modify line after the create line, and
                    // a reserve of 0 writes nothing.
                    if (volume.SnapReserve_Pct > 0)
                        SnapReserveCMode(sb, volume);

                    if (requiresAdvancedPrivilege)
                        sb.AppendLine("set -privilege admin");
                });
            }
        }

        /// <summary>
        /// True for a data constituent size above 0, for a namespace constituent size above 0 other
        /// than 10, or for a set NamespaceAggregate property. The last test reads the property,
        /// while the aggregate flag text is taken from the constituents.
        /// </summary>
        bool IsAdvancedPrivilegeRequired(InfiniteVolume volume)
        {
            return (volume.MaxDataConstituentSize > 0 || (volume.MaxNamespaceConstituentSize > 0 && volume.MaxNamespaceConstituentSize != 10) || volume.NamespaceAggregate != null);
        }

        private void CreateSnapMirror(StringBuilder sb)
        {
            var snapMirrors = cluster.VServers.SelectMany(v => v.Volumes)
                .Where(vol => vol is InfiniteVolume);

            snapMirrors.ToList()
                .ForEach(infiVol =>
                {
                    // A relationship is written only from the list of its destination volume, so
                    // the infinite volume at its source does not write it too.
                    infiVol.SnapshotReplicationRelationships.Where(snapmirror => snapmirror.Destination.Volume == infiVol).ToList()
                    .ForEach(snapMirror =>
                        {
                            // Both paths have the form vserver:volume; vserver "vs1" and volume
                            // "iv1" give "vs1:iv1".
                            string source = string.Format("{0}:{1}", snapMirror.Source.Volume.VServer.Name, snapMirror.Source.Volume.Name);
                            string destination = string.Format("{0}:{1}", snapMirror.Destination.Volume.VServer.Name, snapMirror.Destination.Volume.Name);
                            sb.AppendLine(string.Format("snapmirror create -source-path {0} -destination-path {1} {2}", source, destination, SnapMirrorOptions(snapMirror)));
                            // The type is given only for a SnapMirror. Other relationship subtypes
                            // omit it.
                            SnapMirror initMirror = snapMirror as SnapMirror;
                            string initType = initMirror != null ? string.Format(" -type {0}", initMirror.RelationshipType) : string.Empty;
                            sb.AppendLine(string.Format("snapmirror initialize  -destination-path {0} -source-path {1}{2}", destination, source, initType));
                        });
                });
        }

        /// <summary>
        /// Builds flags only for a SnapMirror and returns an empty string for other relationship
        /// types. Each present value is added after the earlier ones with a leading space; e.g.
        /// Throttle "100" and a cron job named "daily" give " -throttle 100 -schedule daily".
        /// </summary>
        private string SnapMirrorOptions(SnapshotReplicationRelationship snapMirrorRelationShip)
        {
            SnapMirror snapMirror = snapMirrorRelationShip as SnapMirror;
            string options = string.Empty;

            if (snapMirror != null)
            {
                if (!string.IsNullOrEmpty(snapMirror.Throttle))
                    options = string.Format("{0} -throttle {1}", options, snapMirror.Throttle);

                if (!string.IsNullOrEmpty(snapMirror.Tries))
                    options = string.Format("{0} -tries {1}", options, snapMirror.Tries);

                if (!string.IsNullOrEmpty(snapMirror.RelationshipType))
                    options = string.Format("{0} -type {1}", options, snapMirror.RelationshipType);

                if (snapMirror.CronJob != null)
                    options = string.Format("{0} -schedule {1}", options, snapMirror.CronJob.Name);
            }

            return options;
        }

        private string GetVolSizeSetting(Volume volume)
        {
            // A size of zero leaves the size flag out.
            if (volume.ProvisionedSize_Bytes == 0)
                return string.Empty;

            decimal size = SizeConverter.ConvertByteToSizeInUnit(volume.ProvisionedSize_Bytes, "GiB");
            // Sizes under one GiB are given in whole MiB: 536870912 bytes is 0.5 GiB and becomes "
            // -size 512m", while 10737418240 bytes becomes " -size 10g".
            if (size < 1.0M)
            {
                decimal sizeInMb = SizeConverter.ConvertByteToSizeInUnit(volume.ProvisionedSize_Bytes, "MiB");
                return string.Format(" -size {0:F0}m", sizeInMb);
            }
            else 
                return string.Format(" -size {0:F0}g", size);
        }

        private string SecurityStyleCMode(Volume volume)
        {
            if (!string.IsNullOrEmpty(volume.SecurityStyle))
                return string.Format(" -security-style {0}", volume.SecurityStyle);

            return string.Empty;
        }

        private string JunctionPath(Volume volume)
        {
            if (!string.IsNullOrEmpty(volume.JunctionPath))
                return string.Format(" -junction-path {0}", volume.JunctionPath);

            return string.Empty;
        }

        private string NVFailOption(Volume volume)
        {
            string option = string.Empty;
            // The value stored under the "nvfail" key is written as is, and no key means no flag.
            if (volume.Options.ContainsKey("nvfail"))
                option = string.Format(" -nvfail {0}", volume.Options["nvfail"]);

            return option;
        }

        private string ExportPolicy(Volume volume)
        {
            string exportPolicy = string.Empty;
            if ((volume.ExportPolicy != null) && !string.IsNullOrEmpty(volume.ExportPolicy.Name))
                exportPolicy = string.Format(" -policy {0}", volume.ExportPolicy.Name);

            return exportPolicy;
        }

        private string SnapDiff(InfiniteVolume volume)
        {
            // The flag is written only when the setting is true, so its value is always "true".
            if (volume.EnableSnapdiff)
                return string.Format(" -enable-snapdiff {0}", volume.EnableSnapdiff.ToString().ToLower());

            return string.Empty;
        }

        private string NamespaceAggregate(InfiniteVolume volume)
        {
            // Uses the aggregate of the first constituent with the namespace role; with no such
            // constituent, or an empty aggregate name, no flag text results.
            if (volume.Constituents.Any(vol => vol.ConstituentRole == ConstituentRoleType.Namespace))
            {
                string aggrName = volume.Constituents
                    .Where(vol => vol.ConstituentRole == ConstituentRoleType.Namespace)
                    .FirstOrDefault().Aggregate.Name;

                if (!string.IsNullOrEmpty(aggrName))
                    return string.Format(" -namespace-aggregate {0}", aggrName);

                return aggrName;
            }
            else
                return string.Empty;
        }

        private string MaxNamespaceConstituentSize(InfiniteVolume volume)
        {
            // A value of 10, zero or below gives no flag; 20 gives "
            // -max-namespace-constituent-size 20TB".
            if (volume.MaxNamespaceConstituentSize > 0 && volume.MaxNamespaceConstituentSize != 10)
                return string.Format(" -max-namespace-constituent-size {0}TB", volume.MaxNamespaceConstituentSize);

            return string.Empty;
        }

        private string MaxDataConstituentSize(InfiniteVolume volume)
        {
            // Unlike the namespace size, no value above zero is treated as unset.
            if (volume.MaxDataConstituentSize <= 0)
                return string.Empty;

            return string.Format(" -max-data-constituent-size {0}TB", volume.MaxDataConstituentSize);
        }

        private string NSMirrorAggrList(InfiniteVolume volume)
        {
            // The stored list is space-separated and is written with commas, so "aggr1 aggr2"
            // becomes " -ns-mirror-aggr-list aggr1,aggr2".
            if (!string.IsNullOrEmpty(volume.SpaceDelimitedNamespaceMirrorAggregatesList))
                return string.Format(" -ns-mirror-aggr-list {0}", 
                    volume.SpaceDelimitedNamespaceMirrorAggregatesList.Replace(" ", ","));

            return string.Empty;
        }

        private string DataAggregateList(InfiniteVolume volume)
        {
            StringBuilder aggregates = new StringBuilder();
            foreach (Aggregate aggr in ExtendsVServer.GetVServerAggregateList(volume.VServer))
            {
                aggregates.Append(aggr);
                aggregates.Append(",");
            }

            string aggrs = aggregates.ToString();
            if (!string.IsNullOrEmpty(aggrs) && aggrs.Contains(','))
                aggrs = aggrs.Remove(aggrs.Length - 1, 1);

            return string.Format(" -data-aggr-list {0}", aggrs);
        }

        private void SnapReserveCMode(StringBuilder sb, Volume volume)
        {
            // Writes the percentage as stored; vserver "vs1", volume "iv1" and 5 give "volume
            // modify -vserver vs1 -volume iv1 -percent-snapshot-space 5".
            sb.AppendLine(string.Format("volume modify -vserver {0} -volume {1} -percent-snapshot-space {2}",
                    volume.VServer.Name, volume.Name, volume.SnapReserve_Pct));
        }
    }
}
