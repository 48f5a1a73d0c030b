using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    /// <summary>
    /// The DeleteCronJobCommand deletes a cron job.
    /// </summary>
    #region DeleteCronJobCommand

    public class DeleteCronJobCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        ///   <c>true</c> if this instance can execute the specified parameter; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            var cronJob = parameter as CronJob;

            // Only jobs that are attached to a model and owned by a cluster can be deleted, which
            // keeps jobs without a cluster out of reach of this command.
            return cronJob != null && cronJob.Model != null && cronJob.Cluster != null;
        }

        /// <summary>
        /// Executes the inside undo group.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var cronJob = parameter as CronJob;
            // Repeats the type check because Execute can be called without CanExecute having been
            // asked.
            if (cronJob != null)
            {
                cronJob.Delete();
            }
        }

        /// <summary>
        /// Gets the operation description.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override string GetOperationDescription(object parameter)
        {
            CronJob cronJob = parameter as CronJob;
            // A null or non-job parameter still yields a label, ending in an empty name.
            string name = cronJob != null ? cronJob.Name : string.Empty;

            return string.Format("delete cron job {0}", name);
        }
    }

    #endregion DeleteCronJobCommand
}
