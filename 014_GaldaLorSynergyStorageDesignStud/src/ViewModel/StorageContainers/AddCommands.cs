using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using SizeConverter = GaldaLor.Synergy.CommonMath.Units.SizeConverter;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    /// <summary>
    /// Add a volume to a flexible storage container (aggregate or vserver)
    /// </summary>
    public class AddVolumeCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// Determines whether this instance can execute the command. Input is a 7-mode aggregate or a vserver.
        /// </summary>
        /// <param name="parameter">The aggregate or vserver where the volume should be added.</param>
        /// <returns>
        ///   <c>true</c> if this instance can execute; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            // cannot perform operations if we cannot navigate
            if (Navigator == null)
            {
                return false;
            }

            // aggregate or vserver
            return
                parameter is Aggregate && !((Aggregate)parameter).IsTradVolume ||
                parameter is VServer && CanAddFlexvol((VServer)parameter);
        }
        /// <summary>
        /// Determines whether this instance can add a new Flexvol to the given vserver.
        /// </summary>
        /// <param name="vserver">The vserver.</param>
        /// <returns>
        ///   <c>true</c> if this instance can add a new flexvol to the vserver; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanAddFlexvol(VServer vserver)
        {
            // A flexvol needs a data vserver already in a cluster, at least one aggregate to place
            // the volume on, and no infinite volume in the vserver.
            return
                vserver.Cluster != null &&
                vserver.VserverType == VServerType.data &&
                vserver.GetVServerAggregateList().Count() > 0 &&
                !vserver.Volumes.Where(v => v is InfiniteVolume).Any();
        }

        /// <summary>
        /// Command-specific execution.
        /// </summary>
        /// <param name="parameter">The aggregate or vserver where the volume should be added.</param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // Exactly one of these casts is non-null, since CanExecute only admits an Aggregate or
            // a VServer.
            Aggregate aggr = parameter as Aggregate;
            VServer vserver = parameter as VServer;

            // determine aggregate for vserver-based command
            if (aggr == null)
            {
                // For a vserver the first aggregate in its list hosts the volume; CanAddFlexvol
                // guarantees the list is not empty.
                aggr = vserver.GetVServerAggregateList().FirstOrDefault();
            }

            // set unique volume name
            aggr.Controller.DetermineNewVolName();

            // switch user interface view
            // new volume editor view of regular volume
            Navigator.SwitchToEditorWithNew<Volume, VolumeDetailsViewModel>(volume => new VolumeDetailsViewModel(volume), () => CreateVolume(aggr, vserver), null);
        }

        /// <summary>
        /// Creates the volume for addition to the storage model.
        /// </summary>
        /// <param name="aggregate">The aggregate for the new volume.</param>
        /// <param name="vserver">The vserver for the new volume (can be null).</param>
        /// <returns>The new volume instance for addition.</returns>
        protected virtual Volume CreateVolume(Aggregate aggregate, VServer vserver)
        {
            // uniquely identify name
            string volName = aggregate.Controller.DetermineNewVolName();
            
            // create volume
            Volume volume = new Volume
            {
                Aggregate = aggregate,
                Name = volName,
                VServer = vserver,
                ProvisionedSize_Bytes = SizeConverter.ConvertSizeToByte(20, "MiB"),
                SecurityStyle = SecurityStyles.mixed.ToString()
            };

            return volume;
        }

        /// <summary>
        /// Gets the operation description.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override string GetOperationDescription(object parameter)
        {
            return "create volume";
        }
    }

    /// <summary>
    /// Adds a root volume to the input storage container.
    /// </summary>
    public class AddRootVolumeCommand : AddVolumeCommand
    {
        /// <summary>
        /// Determines whether this instance can execute the command. Input is a 7-mode aggregate or a vserver.
        /// </summary>
        /// <param name="parameter">The aggregate or vserver where the volume should be added.</param>
        /// <returns>
        ///   <c>true</c> if this instance can execute; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            // invalid states
            if (Navigator == null)
            {
                return false;
            }

            return
                // aggregate is valid container
                parameter is Aggregate && CanAddRootVolumeToAggregate((Aggregate)parameter) ||
                // vserver is valid container
                parameter is VServer && ((VServer)parameter).RootVolume == null &&
                ((VServer)parameter).GetVServerAggregateList().Any();
        }

        /// <summary>
        /// Creates the volume for addition to the storage model.
        /// </summary>
        /// <param name="aggregate">The aggregate for the new volume.</param>
        /// <param name="vserver">The vserver for the new volume (can be null).</param>
        /// <returns>The new volume instance for addition.</returns>
        protected override Volume CreateVolume(Aggregate aggregate, VServer vserver)
        {
            // The base volume starts at 20 MiB with mixed security style; the settings below
            // override both.
            Volume volume = base.CreateVolume(aggregate, vserver);
            // Options.Add is called on a fresh volume, so these keys cannot already be present
            // unless the base method adds them.
            volume.Options.Add("root", "true");
            volume.Options.Add("guarantee", "volume");

            // ONTAP minimum volume size for root volume varies but we should set the min size as a placeholder...
            var platform = aggregate.Controller.StorageSystem.BoundPlatformIfKnown;
            var minSize = platform != null ? platform.MinRootVolume_GiB : 0;
            // A platform minimum of zero or less leaves the 20 MiB default in place.
            if (minSize > 0m)
            {
                volume.ProvisionedSize_Bytes = SizeConverter.ConvertSizeToByte(minSize, "GiB");
            }
            
            // if for vserver-based command, then set appropriate substructure
            if (vserver != null)
            {
                // Assigning the root volume here makes CanExecute return false for this vserver
                // afterwards, so a vserver gets only one root volume.
                vserver.RootVolume = volume;
                // A vserver root volume defaults to Unix style, while an aggregate-based root
                // keeps mixed.
                volume.SecurityStyle = SecurityStyles.unix.ToString();
            }
            else
            {
                // by default it is a 7-mode system or perhaps a Vserver with unspecified root volume
                volume.SecurityStyle = SecurityStyles.mixed.ToString();
            }
            return volume;
        }

        /// <summary>
        /// Determines whether this instance can add a root volume to the passed aggregate.
        /// </summary>
        private bool CanAddRootVolumeToAggregate(Aggregate aggr)
        {
            // Traditional volumes cannot hold a flexible root volume, and a missing controller
            // means there are no volumes to check.
            if (aggr != null && aggr.Controller != null && !aggr.IsTradVolume)
            {
                // Only one root volume is allowed per controller, counted across all of its
                // volumes and not just this aggregate.
                if (!aggr.Controller.Volumes.Where(v => v.IsRootVolume()).Any())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
