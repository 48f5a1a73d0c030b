using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    /// <summary>
    /// Represents the converter of a cron job to edit triggers.
    /// </summary>
    public class CronJobToEditTriggersConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            CronJob cronJob = value as CronJob;
            // Jobs owned by a cluster get the "Default" edit triggers; jobs without a cluster get
            // "None", matching their read-only details view.
            if (cronJob != null && cronJob.Cluster != null)
            {
                return "Default";
            }

            return "None";
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            // This is a one-way binding; writing back is not supported.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Represents the ViewModel of the cron job schedule.
    /// </summary>
    public class CronJobSchedule : IWeakEventListener, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the cron jobs.
        /// </summary>
        /// <value>
        /// The cron jobs.
        /// </value>
        public INotifiableCollection<CronJob> CronJobs { get; private set; }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        public Cluster Parent { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CronJobSchedule"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public CronJobSchedule(Cluster parent)
        {
            Parent = parent;
            // The index takes in both this cluster's jobs and jobs with no cluster, so jobs
            // without a cluster show under every cluster's schedule.
            CronJobs = DerivesIndexesFromModelIndexes.DeriveIndex<CronJob>((INotifyCollectionChanged)Parent.Model, c => c.Cluster == Parent || c.Cluster == null, this);
            // A weak listener keeps the derived collection from holding this schedule alive.
            CollectionChangedEventManager.AddListener(CronJobs, this);
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get
            {
                return "Cron Job Schedule";
            }
        }

        #region IWeakEventListener

        /// <summary>
        /// Receives the weak event.
        /// </summary>
        /// <param name="managerType">Type of the manager.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        /// <returns>
        /// true if the listener handled the event. It is considered an error by the WeakEventManager handling in WPF to register a listener for an event that the listener does not handle. Regardless, the method should return false if it receives an event that it does not recognize or handle.
        /// </returns>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Any change in the job list re-raises Description so that views bound to this node
            // refresh it, even though its text is constant.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Description"));
            }
            
            return true;
        }
        #endregion IWeakEventListener
    }
}
