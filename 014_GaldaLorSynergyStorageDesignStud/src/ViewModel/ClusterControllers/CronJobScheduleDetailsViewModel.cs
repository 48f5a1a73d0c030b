using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.View;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.ClusterControllers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    /// <summary>
    /// Represents the ViewModel for the cron job schedule details set in the user interface.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class CronJobScheduleDetailsViewModel : EditorViewModelBase
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CronJobScheduleDetailsViewModel"/> class.
        /// </summary>
        /// <param name="cronJob">The cron job.</param>
        public CronJobScheduleDetailsViewModel(CronJob cronJob)
        {
            ObjectTitle = "Cron Job Schedule Details";
            // The same object is both the edited object for the base editor and the exposed
            // CronJob.
            EditingObject = CronJob = cronJob;
            // Jobs without a cluster are shown read-only; this is fixed at construction and not
            // updated if the job is later attached to a cluster.
            IsEnabled = (CronJob.Cluster != null);
        }
        #endregion

        /// <summary>
        /// Gets or sets the cron job.
        /// </summary>
        /// <value>
        /// The cron job.
        /// </value>
        public CronJob CronJob
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled
        {
            get;
            private set;
        }

        /// <summary>
        /// Creates a view for the CronJobScheduleDetailsViewModel.
        /// </summary>
        /// <returns></returns>
        public override System.Windows.Controls.UserControl CreateView()
        {
            return new CronJobScheduleDetailsView();
        }
    }
}
