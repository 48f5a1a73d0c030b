/*
 * Writes one "job schedule cron create" line for each cron job in the cluster's scenario model
 * that belongs to this cluster or to no cluster. BuildCommand stores the cluster in a field that
 * CreateCronJobSchedule reads, so that assignment has to happen first. The final Trim removes the
 * trailing space and line break after the last job.
 */
using System.Collections.Generic;
using System.Text;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Linq;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class CronJobCommand
    {
        /// <summary>
        /// Overwritten on every BuildCommand call and read by the schedule step, so an instance
        /// holds only the cluster of its latest call.
        /// </summary>
        private Cluster cluster;

        public string BuildCommand(Cluster cluster)
        {
            StringBuilder sb = new StringBuilder();
            this.cluster = cluster;

            CreateCronJobSchedule(sb);

            return sb.ToString().Trim();
        }

        private void CreateCronJobSchedule(StringBuilder sb)
        {
            // Jobs whose Cluster is null are emitted for every cluster, alongside the jobs tied to
            // this one.
            IEnumerable<CronJob> cronJobs = (((BelongsToModel)cluster).Model as ScenarioModel).OfType<CronJob>()
                .Where(c => c.Cluster == cluster || c.Cluster == null);

            foreach (CronJob cronJob in cronJobs)
            {
                // Minute is always written and defaults to "0" when blank, while the other fields
                // appear only when set; e.g. blank Minute and Hour "3" give "-minute 0 -hour 3 ".
                sb.AppendFormat("job schedule cron create -name {0} -minute {1} ", cronJob.Name, 
                    string.IsNullOrWhiteSpace(cronJob.Minute) ? "0" : cronJob.Minute);

                if (!string.IsNullOrWhiteSpace(cronJob.Hour))
                    sb.AppendFormat("-hour {0} ", cronJob.Hour);

                if (!string.IsNullOrWhiteSpace(cronJob.DayOfWeek))
                    sb.AppendFormat("-dayofweek {0} ", cronJob.DayOfWeek);

                if (!string.IsNullOrWhiteSpace(cronJob.DayOfMonth))
                    sb.AppendFormat("-day {0} ", cronJob.DayOfMonth);

                if (!string.IsNullOrWhiteSpace(cronJob.Month))
                    sb.AppendFormat("-month {0} ", cronJob.Month);

                sb.AppendLine();
            }
        }
    }
}
