namespace GaldaLor.Synergy.Model.Building
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;

    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Model.Things;

    /// <summary>
    /// Represents a set of drives that all match an objects specification
    /// </summary>
    /// <remarks> Intentionally designed as a class rather than a struct as it is mutable</remarks>
    public class MatchedDriveGroup : IEnumerable<Drive>
    {
        #region Member Variables

        //  Drives that haven't been allocated to satisfy some other request.
        private readonly List<Drive> remainingDrives;

        // An aggregate view of all the drives (taken from the DriveSpec, but often modified to be consistent for all drives in the carrier
        private DriveSummary driveSummary;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">the owning controller</param>
        /// <param name="driveGroup">set of drives that all match a given drive specification</param>
        public MatchedDriveGroup(Controller controller, IGrouping<DriveSpec, Drive> driveGroup)
            : this(controller, driveGroup.Key, driveGroup) 
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">owning controller</param>
        /// <param name="driveSpec">specification of a set of drives</param>
        /// <param name="drives">Set of drives that match the specification</param>
        public MatchedDriveGroup(Controller controller, DriveSpec driveSpec, IEnumerable<Drive> drives)
        {
            Contract.ForAll(drives, drive => drive != null);

            Controller = controller;
            // Duplicate drives are dropped so each one can be handed out once. OrderBy is stable,
            // so drives sharing a position (every drive that isn't a PhysicalDrive gets 0) keep
            // their input order and sort ahead of slot 1 and up.
            remainingDrives = drives.Distinct().OrderBy(GetPositionInCarrier).ToList();

            this.DriveSpec = driveSpec;
            this.driveSummary = null;
        }

        /// <summary>
        /// Gets the position in the carrier/enclosure for a normal drive. For SSDs, which have no such concept, return zero.
        /// </summary>
        private static int GetPositionInCarrier(Drive drive)
        {
            var physicalDrive = drive as PhysicalDrive;
            // Drives other than PhysicalDrive share position 0, so their order comes only from the
            // input sequence.
            return physicalDrive != null ? physicalDrive.PositionInCarrier : 0;
        }

        /// <summary>
        /// Gets the controller that owns these drives.
        /// </summary>
        public Controller Controller { get; private set; }

        /// <summary>
        /// Gets the design intents for these drives,
        /// e.g. how the drives should look 
        /// as a whole in order to run on that controller.
        /// </summary>
        public DriveSpec DriveSpec { get; private set; }

        #region Properties

        /// <summary>
        /// Gets the number of drives in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return remainingDrives.Count;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes the first Drive and returns it.  
        /// </summary>
        /// <returns>
        /// The first <see cref="Drive"/>.
        /// </returns>
        public Drive Pop()
        {
            // The lowest slot position comes out first. First() throws InvalidOperationException
            // when no drives remain, so check Count before calling.
            var nextDrive = remainingDrives.First();

            remainingDrives.Remove(nextDrive);
            // Any change to the remaining drives must clear the cached summary so the next
            // GetOverallDriveSummary call rebuilds it.
            driveSummary = null;
            return nextDrive;
        }

        /// <summary>
        /// Removes the first instance of the specified item
        /// from the list of drives.
        /// </summary>
        public void RemoveIfPresent(Drive drive)
        {
            // Drives that are not in the group are ignored, and the cached summary stays valid.
            if (remainingDrives.Contains(drive))
            {
                remainingDrives.Remove(drive);
                driveSummary = null;
            }
        }

        /// <summary>
        /// Gets the overall DriveSummary of the MatchedDriveGroup
        /// once it has been constrained to match a model's DriveSpec.
        /// <para>
        /// I.e. if some of the drives were greater capacity, but were
        /// constrained to match the weakest unit, or some of the nearline
        /// drives happen to be 7.2K, and the reqeust added 'top speed only'
        /// constraint, then the overall DriveSummary would be different from
        /// the one the drive made itself
        /// </para>
        /// </summary>
        public DriveSummary GetOverallDriveSummary()
        {
            // The summary is built lazily and cached; Pop and RemoveIfPresent reset it to null.
            if (driveSummary == null)
            {
                driveSummary = DetermineOverallDriveSummary();
            }

            return driveSummary;
        }

        private DriveSummary DetermineOverallDriveSummary()
        {
            // Drives with the same CapacitySummary collapse to one entry, so the checks below only
            // see the distinct summaries.
            List<DriveSummary> ds = this.Select(drive => drive.CapacitySummary).Distinct().ToList();

            var types = ds.Select(ds2 => ds2.DriveType).Distinct();
            var speeds = ds.Select(ds2 => ds2.RotationalSpeed_kRPM).Distinct();
            var sizes = ds.Select(ds2 => ds2.RightSizedCapacity).Distinct();
            var rawCaps = ds.Select(ds2 => ds2.RawMarketingCapacity).Distinct();
            var physCaps = ds.Select(ds2 => ds2.HighPhysCapacity);

            // Single() throws InvalidOperationException if the remaining drives disagree on type,
            // speed, raw or right-sized capacity, or if no drives remain. Max() also throws on an
            // empty group. For example, physical capacities of 900 and 1000 give 1000.
            return new DriveSummary(
                                    types.Single(),
                                    speeds.Single(),
                                    rawCaps.Single(),
                                    sizes.Single(),
                                    physCaps.Max());
        }

        #endregion

        #region IEnumerable<Drive> implementation

        /// <summary>
        /// Creates an <see cref="T:System.Collections.Generic.IEnumerator`1"/> from underlying list.
        /// </summary>
        public IEnumerator<Drive> GetEnumerator()
        {
            // This enumerates the live list, so calling Pop or RemoveIfPresent during a foreach
            // throws InvalidOperationException on the next step.
            return remainingDrives.GetEnumerator();
        }

        #endregion

        #region IEnumerable implementation

        /// <summary>
        /// Creates an enumerator from underlying list.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return remainingDrives.GetEnumerator();
        }

        #endregion

    }

}
