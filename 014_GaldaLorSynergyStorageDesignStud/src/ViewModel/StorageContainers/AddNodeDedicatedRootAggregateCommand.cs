/*
 * Offers a node dedicated root aggregate for a controller only while its storage system reports
 * IsCMode and none of its aggregates is flagged as dedicated root. It then gives the navigator a
 * factory for a new aggregate with controller-based defaults, plus MakeDedicated to flag it.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class AddNodeDedicatedRootAggregateCommand : AddAggregateCommand 
    {
        public override bool CanExecute(object parameter)
        {
            if (Navigator == null)
            {
                return false;
            }
            else
            {
                // A parameter that is not a Controller, null included, yields false before the
                // cast runs.
                return parameter is Controller && CanAddNodeDedicatedRootAggregateTo((Controller)parameter);
            }
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var ctrlr = parameter as Controller;
            var name = ctrlr.GetNextUncontestedAggregateName("aggr");
            Navigator.SwitchToEditorWithNew(
                (aggr) => new AggregateDetailsViewModel(aggr, UndoProvider),
                () => new Aggregate
                {
                    Name = name,
                    Controller = ctrlr,
                    IntendedDriveCapacityInfo = PickDefaultDriveSize(ctrlr),
                    IntendedCacheDriveCapacityInfo = PickDefaultCachedDriveSize(ctrlr),
                    IntendedDriveCount = 0,
                    AggrType = GetDefaultAggregateType(ctrlr)
                },
                (aggr) => MakeDedicated(aggr)
            );
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create node dedicated root aggregate";
        }

        private static void MakeDedicated(Aggregate aggregateToDedicate)
        {
            aggregateToDedicate.IsDedicatedRoot = true;
            // The IsDedicatedRoot flag is what CanAddNodeDedicatedRootAggregateTo checks later to
            // hide the command.
            aggregateToDedicate.Options.Add("root", "true");
        }

        private bool CanAddNodeDedicatedRootAggregateTo(Controller ctrlr)
        {
            if (ctrlr != null && ctrlr.StorageSystem.IsCMode)
            {
                // One existing dedicated root on this controller is enough to disable the command.
                return !(from a in ctrlr.Aggregates where (a.IsDedicatedRoot) select a).Any();
            }
            else
            {
                return false;
            }
        }
    }
}
