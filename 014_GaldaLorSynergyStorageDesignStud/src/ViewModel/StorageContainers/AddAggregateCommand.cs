using System;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.CommonMath.RAID;
using System.Linq;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    /// <summary>
    /// Adds an aggregate to a controller
    /// </summary>
    public class AddAggregateCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// Determines whether this instance can execute the command. Input will be a controller object.
        /// </summary>
        /// <param name="parameter">The controller to which one wishes to add an aggregate.</param>
        /// <returns>
        ///   <c>true</c> if this instance can execute; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            return parameter is Controller;
        }

        /// <summary>
        /// Command-specific execution.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            Controller controller = parameter as Controller;
            // The "aggr" prefix is passed to the controller so it can produce a name not already
            // taken.
            string name = controller.GetNextUncontestedAggregateName("aggr");
            Navigator.SwitchToEditorWithNew<Aggregate, AggregateDetailsViewModel>(aggr => new AggregateDetailsViewModel(aggr, UndoProvider), () => new Aggregate
            {
                Name = name,
                Controller = controller,
                IntendedDriveCapacityInfo = PickDefaultDriveSize(controller),
                IntendedCacheDriveCapacityInfo = PickDefaultCachedDriveSize(controller),
                IntendedDriveCount = 0,
                AggrType = GetDefaultAggregateType(controller)
            }, null);
        }

        /// <summary>
        /// Gets the operation description.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override string GetOperationDescription(object parameter)
        {
            return "create aggregate";
        }
        protected AggregateType GetDefaultAggregateType(Controller controller)
        {
            var platform = controller.StorageSystem.BoundPlatformIfKnown;
            if(platform == null)
            {
                return AggregateType.Standard32Bit;
            }

            // Only platform versions starting with "8." get the newer aggregate type; all others,
            // and an unknown platform, get Aggr.
            return platform.Version.StartsWith("8.") ? AggregateType.Large64Bit : AggregateType.Standard32Bit;
        }
        protected DriveSummary PickDefaultDriveSize(Controller controller)
        {
            if (controller.StorageSystem.AllSpareDrives.Any())
            {
                // The largest spare drive size is preferred. With no spares, the size of the first
                // drive in the system is used, and with no drives the result is null.
                return controller.StorageSystem.AllSpareDrives.OrderBy(d => d.CapacitySummary.RawMarketingCapacity.Value).Last().CapacitySummary;
            }
            else if (controller.StorageSystem.AllDrives.Any())
            {
                return controller.StorageSystem.AllDrives.FirstOrDefault().CapacitySummary;
            }

            return null;
        }
        protected DriveSummary PickDefaultCachedDriveSize(Controller controller)
        {
            if (controller.StorageSystem.AllSpareDrives.Where(drive => drive.DriveClass == DriveType.SSD).Any())
            {
                // Cache drive defaults follow the same order as data drives but consider SSDs
                // only, so the result is null on a system without SSDs.
                return controller.StorageSystem.AllSpareDrives.Where(drive => drive.DriveClass == DriveType.SSD).OrderBy(d => d.CapacitySummary.RawMarketingCapacity.Value).Last().CapacitySummary;
            }
            else if (controller.StorageSystem.AllDrives.Where(drive => drive.DriveClass == DriveType.SSD).Any())
            {
                return controller.StorageSystem.AllDrives.Where(drive => drive.DriveClass == DriveType.SSD).FirstOrDefault().CapacitySummary;
            }

            return null;
        }
    }

    /// <summary>
    /// Command to add a dedicated root aggregate
    /// </summary>
    public class AddDedicatedRootAggregateCommand : AddAggregateCommand
    {
        /// <summary>
        /// Determines whether this instance can execute the command. Input will be a controller object.
        /// </summary>
        /// <param name="parameter">The controller to which one wishes to add an aggregate.</param>
        /// <returns>
        ///   <c>true</c> if this instance can execute; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            // A controller qualifies only if none of its aggregates is already a dedicated root.
            return Navigator != null && parameter is Controller && CanAddNodeDedicatedRootAggregateTo((Controller)parameter);
        }

        /// <summary>
        /// Command-specific execution.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            Controller controller = parameter as Controller;
            string name = controller.GetNextUncontestedAggregateName("aggr");

            // switch view
            Navigator.SwitchToEditorWithNew<Aggregate, AggregateDetailsViewModel>(
                aggr => new AggregateDetailsViewModel(aggr, UndoProvider),
                () => new Aggregate
                {
                    Name = name,
                    Controller = controller,
                    IntendedDriveCapacityInfo = PickDefaultDriveSize(controller),
                    RAIDType = RaidType.RAID_4,
                    RaidSize = 3,
                    IntendedDriveCount = 3,
                    AggrType = GetDefaultAggregateType(controller)
                },
                aggr => MakeDedicated(aggr));

        }

        /// <summary>
        /// Gets the operation description.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override string GetOperationDescription(object parameter)
        {
            return "create node dedicated root aggregate";
        }

        /// <summary>
        /// Make the aggregate into a dedicated root.
        /// </summary>
        /// <param name="aggregateToDedicate">The aggregate to dedicate.</param>
        private static void MakeDedicated(Aggregate aggregateToDedicate)
        {
            aggregateToDedicate.IsDedicatedRoot = true;
            aggregateToDedicate.Options.Add("root", "true");

            // Reconfigure RAID groups into 3S RAID4 (with 3 drive groups)
            if (aggregateToDedicate.Controller.StorageSystem.AllSpareDrives.Where(d => d.CapacitySummary.Equals(aggregateToDedicate.IntendedDriveCapacityInfo)).Count() >= aggregateToDedicate.IntendedDriveCount)
            {
                var builder = new AggregateRaidGroupRebuilder(aggregateToDedicate);
                // The final false is passed to the rebuilder as given; its meaning is defined by
                // AggregateRaidGroupRebuilder.
                builder.BuildNewRaidGroups(aggregateToDedicate.IntendedDriveCount, aggregateToDedicate.IntendedDriveCapacityInfo, aggregateToDedicate.RAIDType, aggregateToDedicate.RaidSize, false);
            }
        }

        /// <summary>
        /// Determines whether this instance can add a dedicated root aggregate to the passed controller.
        /// </summary>
        private bool CanAddNodeDedicatedRootAggregateTo(Controller ctrlr)
        {
            if (ctrlr != null)
            {
                if (!ctrlr.Aggregates.Where(a => a.IsDedicatedRoot).Any())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
