/*
 * Creates a new cron job for a cluster through the base command's undo group and names it
 * "cronJob" plus a number that no other job in that cluster already uses. The command only accepts
 * a Cluster parameter. DetermineNewCronJobName picks the starting number and the job names to
 * avoid, and the general DetermineNewName helper then searches upward from that number.
 */
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Linq;
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class AddNewCronJobCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is Cluster;
        }

        /// <summary>
        /// The parameter is assumed to be a Cluster, which CanExecute checks; the job is given its
        /// cluster through its Cluster property.
        /// </summary>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var cluster = (Cluster)parameter;
            var newName = DetermineNewCronJobName(cluster);
            var newJob = new CronJob()
            {
                Name = newName,
                Cluster = cluster
            };
        }
        protected override string GetOperationDescription(object parameter)
        {
            return "create cron job schedule";
        }

        public static string DetermineNewCronJobName(Cluster c)
        {
            // The search starts at the number of jobs whose Cluster is set. For example, jobs
            // "cronJob0" and "cronJob2" that both have a cluster give a start of 2; "cronJob2" is
            // taken, so the result is "cronJob3".
            return DetermineNewName("cronJob", from j in c.CronJobs select j.Name, c.CronJobs.Where(j => j.Cluster != null).Count());
        }

        public static string DetermineNewName(string baseName,
                                                     IEnumerable<string> localExistingNames,
                                                     int startCount = 0)
        {
            var count = startCount;
            var newName = string.Format("{0}{1}", baseName, count);
            // With null names there is nothing to check, so baseName plus startCount is returned
            // directly.
            if (localExistingNames != null)
            {
                // Names are compared exactly and case-sensitively, and each try scans the whole
                // sequence again.
                while (localExistingNames.Contains(newName))
                {
                    ++count;
                    newName = string.Format("{0}{1}", baseName, count);
                }
            }
            return newName;
        }
    }
}
