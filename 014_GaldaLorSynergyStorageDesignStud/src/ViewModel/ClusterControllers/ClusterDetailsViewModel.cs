/*
 * A details view model for one cluster. It exposes the cron jobs that belong to that cluster or to
 * no cluster, the scenario's undo provider and a licenses sub view model. The constructor expects
 * Cluster.Model to be a ScenarioModel, because it casts the model to get the undo provider.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class ClusterDetailsViewModel: ClusterControllerViewModelBase
    {
        public INotifiableCollection<CronJob> CronJobs { get; private set; }

        public CronJob CronJob { get; set; }

        public IProvideUndo UndoProvider { get; set; }

        public ClusterDetailsViewModel(Cluster cluster)
        {
            // The cluster is both the object being edited and the exposed Cluster.
            this.EditingObject = this.Cluster = cluster;
            ObjectTitle        = null;
            IModel model = Cluster.Model;
            // Unassigned cron jobs are included, so they can be seen from any cluster's details.
            Predicate<CronJob> predicate = delegate(CronJob c) { return c.Cluster == Cluster || c.Cluster == null; };
            this.CronJobs = model.DeriveIndex(predicate, this);
            
            this.UndoProvider = ((ScenarioModel)(Cluster.Model)).UndoProvider;

            this.LicensesViewModel = MakeSubViewIfPossible(this.Cluster);         
        }             

        public override UserControl CreateView()
        {
            return new ClusterDetailsView();
        }

        public Cluster Cluster { get; private set; }

        public LicensesViewModel LicensesViewModel { get; private set; }

        private static LicensesViewModel MakeSubViewIfPossible(Cluster c)
        {
            // A null cluster gives a null LicensesViewModel rather than a sub view.
            if (c == null) return null;

            return new LicensesViewModel(c);
        }
    }
}
