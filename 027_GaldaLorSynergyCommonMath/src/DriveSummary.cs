/*
 * Describes drives for sizing. DriveSummary reduces a drive row to a type, a speed and three
 * capacities, and compares drives by marketing size, type and speed only, so different part
 * numbers of the same class count as equal. DriveRowExtensions builds these summaries from
 * database rows and maps the row's type text to a drive class. DriveCountAndCapacitySummary holds
 * capacity totals together with drive counts and adds them field by field.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath.Units;


namespace GaldaLor.Synergy.CommonMath
{
    public class DriveCountAndCapacitySummary
    {
        /// <summary>
        /// Every total starts at zero, so a fresh instance can serve as the starting value when
        /// summing with +.
        /// </summary>
        public DriveCountAndCapacitySummary()
        {
            UsableCapacity_GiB = (GiB)0M;
            ConfiguredCapacity_GiB = (GiB)0M;
            MarketingCapacity_GB = (GB)0M;
            UnallocatedRawCapacity_GB = (GB)0M;
            DriveCountSummary = new DriveCountSummary(0, 0);
        }

        public GB MarketingCapacity_GB { get; set; }
        public GB UnallocatedRawCapacity_GB { get; set; }
        public GiB UsableCapacity_GiB { get; set; }
        public GiB ConfiguredCapacity_GiB { get; set; }
        public DriveCountSummary DriveCountSummary { get; set; }

        /// <summary>
        /// Returns a new instance; neither operand is changed.
        /// </summary>
        public static DriveCountAndCapacitySummary operator +(DriveCountAndCapacitySummary a, DriveCountAndCapacitySummary b)
        {
            return new DriveCountAndCapacitySummary()
            {
                MarketingCapacity_GB = a.MarketingCapacity_GB + b.MarketingCapacity_GB,
                UnallocatedRawCapacity_GB = a.UnallocatedRawCapacity_GB + b.UnallocatedRawCapacity_GB,
                UsableCapacity_GiB = a.UsableCapacity_GiB + b.UsableCapacity_GiB,
                ConfiguredCapacity_GiB = a.ConfiguredCapacity_GiB + b.ConfiguredCapacity_GiB,
                DriveCountSummary = a.DriveCountSummary + b.DriveCountSummary
            };
        }
    }

    public static class DriveRowExtensions
    {
        /// <summary>
        /// Gets simple class-like drive capacity summary, which can have general knowledge
        /// applied to without getting into intricate details about a particular drive type.
        /// 
        /// This informattion is static so caching is not needed.
        /// </summary>
        /// <param name="driveRow"></param>
        /// <returns></returns>
        public static DriveSummary GetCapacitySummary(this DriveRow driveRow)
        {
            if (driveRow == null)
            {
                throw new ArgumentNullException("driveRow");
            }

            // Capacities stored in KiB are converted through the KiB unit to GiB; rows of an
            // unknown type throw via GetDriveClass.
            return new DriveSummary(
                driveRow.GetDriveClass(),
                driveRow.DriveSpeed,
                (GB)driveRow.MarketingCapacity_GB,
                (GiB)(KiB)driveRow.RightSizedCapacity_KiB, // KiB from db
                (GiB)(KiB)driveRow.HighPhysCapacity_KiB // KiB from db
                );
        }
        /// <summary>
        /// Order matters: MSATA and SATA must match exactly, then any type text containing FC or
        /// SAS, such as NL-SAS, becomes the combined FC/SAS class, then SSD must match exactly. Any
        /// other text, or a missing type, throws NotImplementedException naming the part number.
        /// </summary>
        public static DriveType GetDriveClass(this DriveRow driveRow)
        {
            if (driveRow == null) {
                throw new ArgumentNullException("driveRow");
            }

            if (!driveRow.IsDriveTypeNull())
            {
                if (driveRow.DriveType.Equals("MSATA"))
                {
                    return DriveType.MSATA;
                }
                if (driveRow.DriveType.Equals("SATA"))
                {
                    return DriveType.SATA;
                }
                if (driveRow.DriveType.Contains("FC") || driveRow.DriveType.Contains("SAS"))
                {
                    return DriveType.FC_SAS;
                }
                if (driveRow.DriveType.Equals("SSD"))
                {
                    return DriveType.SSD;
                }
                string errorMessage = string.Format("Unknown drive type: {0} for {1}",driveRow.DriveType,driveRow.PartNumber);
                throw new NotImplementedException(errorMessage);
            }

            string missingTypeErrorMsg = string.Format("Missing drive type: for {0}", driveRow.PartNumber);
            throw new NotImplementedException(missingTypeErrorMsg);
        }

    }
    
    /// <summary>
    /// Serializable description of a drive class whose values never change after construction,
    /// since every setter is private.
    /// </summary>
    [Serializable]
    public class DriveSummary
    {
        public DriveSummary(DriveType driveType, decimal rotationalSpeed_kRPM,GB rawMarketingCapacity,
            GiB rightSizedCapacity, GiB highPhysCapacity)
        {
            DriveType = driveType;
            RotationalSpeed_kRPM = rotationalSpeed_kRPM;
            RawMarketingCapacity = rawMarketingCapacity;
            RightSizedCapacity = rightSizedCapacity;
            HighPhysCapacity = highPhysCapacity;
        }

        /// <summary>
        /// Same as the typed constructor, with plain decimals taken as GB and GiB.
        /// </summary>
        public DriveSummary(DriveType driveType, decimal rotationalSpeed_kRPM, decimal rawMarketingCapacity_GB, decimal rightSizedCapacity_GiB, decimal highPhysCapacity_GiB) 
                    : this(driveType,rotationalSpeed_kRPM,(GB)rawMarketingCapacity_GB, (GiB)rightSizedCapacity_GiB,(GiB)highPhysCapacity_GiB)
        {
        }


        public decimal RotationalSpeed_kRPM { get; private set; }
        public DriveType DriveType { get; private set; }

        public GB RawMarketingCapacity { get; private set; }
        public GiB RightSizedCapacity { get; private set; }
        public GiB HighPhysCapacity { get; private set; }

        /// <summary>
        /// The capacity counted against aggregate limits depends on how the version limits
        /// aggregates on this model. When data and parity drives are counted, E-Series models use
        /// the right-sized capacity and others the high physical capacity; when only data drives
        /// are counted, it is the right-sized capacity less 20.5 MiB. Any other limit type throws.
        /// </summary>
        public GiB GetCapacityForAggregateLimitingPurposes(OntapVersion version, PlatformModelRow model)
        {
            var limitType = version.GetAggregateLimitType(model);

            switch (limitType)
            {
                case AggregateLimitType.ByDataAndParityDrives:
                    return model.IsESeries() ? RightSizedCapacity : HighPhysCapacity;
                case AggregateLimitType.ByDataDrives:
                    Units.MiB dataAggreateOperatingReservation_MiB = (Units.MiB)20.5M;
                    return RightSizedCapacity - (GiB)dataAggreateOperatingReservation_MiB;
                default:
                    throw new ArgumentOutOfRangeException("version.GetAggregateLimitType()");
            }
        }

        public override string ToString()
        {
            // Speed text is produced only for drives that GetDriveClass classes as the combined
            // FC/SAS type.
            string rpmPrefix = (DriveType == DriveType.FC_SAS) ? String.Format("{0:F0}k", RotationalSpeed_kRPM) : String.Empty;

            
            // For example, a 600 GB FC/SAS drive at 10 kRPM gives "600GB FC_SAS 10k"; other types
            // end with a trailing space.
            return String.Format("{0:F0}GB {1} {2}", (decimal)RawMarketingCapacity, DriveType, rpmPrefix);
        }

        #region Equality

        /// <summary>
        /// Only an object of exactly the DriveSummary type can be equal, so subclasses never
        /// compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == typeof (DriveSummary) && Equals((DriveSummary) obj);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.Equals(System.String)")]
        public bool Equals(DriveSummary other)
        {
            return (decimal)this.RawMarketingCapacity == (decimal)other.RawMarketingCapacity && (this.DriveType == other.DriveType) && (this.RotationalSpeed_kRPM == other.RotationalSpeed_kRPM);
        }

        public override int GetHashCode()
        {
                // ReSharper disable NonReadonlyFieldInGetHashCode
                int result = RawMarketingCapacity.GetHashCode();
                // The hash combines the same three fields that Equals compares, so equal summaries
                // hash alike.
                result ^= DriveType.GetHashCode();
                result ^= RotationalSpeed_kRPM.GetHashCode();
                return result;
            
                // ReSharper restore NonReadonlyFieldInGetHashCode
        }
        #endregion
    }
}
