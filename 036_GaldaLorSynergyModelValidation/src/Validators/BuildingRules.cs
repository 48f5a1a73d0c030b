/*
 * Validation rules for a storage-system model. Each class checks one kind of part: volume,
 * aggregate, vFiler, controller, SnapMirror relationship, storage system, iGroup or interface
 * group. Classes based on ValidatesSpecificProperty receive the value of the property named by
 * PropertyName in ValidateProperty, while the others inspect the whole part in Validate. Findings
 * go through Add at Debug, Warning, Error or Fatal level, and DeclareSuccess marks an explicit
 * pass. Related values are read from the current part with lambdas passed to
 * GetValueAndAddTargets.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Things.Interfaces;
using GaldaLor.Synergy.Model.Validation.Validators;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Checks the AutoGrowSettings option dictionary of an ordinary volume. Infinite volumes and
    /// constituents are exempt, as are volumes whose "state" option is absent or "off". Any other
    /// state needs both "increment-size" and "maximum-size" to parse to a non-zero number.
    /// </summary>
    public class VolumeAutoGrowSizeGreaterThanZero : ValidatesSpecificProperty<Volume, OptionDictionary>
    {
	//match 10k,10m,10g
	private readonly Regex sizeAndCapacity = new Regex(@"^(?<value>[0-9]+)(?<unit>[kmgt])$");

        public override string PropertyName { get { return "AutoGrowSettings"; } }

        protected override void ValidateProperty(OptionDictionary value)
        {
            // Zero stands for "not set or unparseable"; a value that parses to 0 is treated the
            // same way.
            int increment = 0;
            int maximum = 0;

            //no autogrow settings on infinite volumes or constituents
            if (CurrentPart is InfiniteVolume || CurrentPart.ConstituentRole != ConstituentRoleType.NotConstituent)
                return;

            //there is no autogrow set up on the volume.
            if (!value.ContainsKey("state"))
                return;

            //state is something, but its off
            if (value.ContainsKey("state") && value["state"].Equals("off"))
                return;

            // Only the numeric part is kept and the unit letter is dropped, so "10k" and "10t"
            // both give 10; this check cares only whether the result is zero.
            increment = GetAutoGrowSetting(value, "increment-size");
            maximum = GetAutoGrowSetting(value, "maximum-size");

            // A missing key, a malformed value and an explicit "0g" all end here as one warning,
            // with no indication of which setting was wrong.
            if (increment == 0 || maximum == 0)
            {
                Add.Warning("volume autogrow increment or maximum size is not set");
            }
        }
        /// <summary>
        /// Returns 0 when the key is absent, so a missing setting and an invalid one look the same
        /// to the caller.
        /// </summary>
        private int GetAutoGrowSetting(OptionDictionary value, string key)
        {
            if (value.ContainsKey(key))
            {
                return ConvertFromStringInOptionDictionary(value[key]);
            }
            return 0;

        }

        /// <summary>
        /// The regex is anchored at both ends and accepts only lowercase k, m, g or t after the
        /// digits. For example, "20g" gives 20, while "20G", "20", "20 g" and "1.5g" give 0.
        /// </summary>
        protected int ConvertFromStringInOptionDictionary(string value)
        {
            Match match = sizeAndCapacity.Match(value);
            if (match.Success)
            {
                return int.Parse(match.Groups["value"].Value);
            }
            return 0;

        }
    }

    /// <summary>
    /// Requires every volume to be connected to an aggregate, except infinite volumes, which the
    /// Skip override handles separately.
    /// </summary>
    public class VolumeIsConnected : ValidatesMandatoryConnection<Volume, Aggregate>
    {
        public override string PropertyName { get { return "Aggregate"; } }

        /// <summary>
        /// Returning true bypasses the mandatory-connection check. An infinite volume is therefore
        /// never reported as unconnected, and it raises a Fatal finding if it does have an
        /// aggregate.
        /// </summary>
        protected override bool Skip()
        {
            if (CurrentPart is InfiniteVolume)
            {
                if (CurrentPart.Aggregate != null)
                    Add.Fatal("Infinite Volume should not connect with Aggregate");
                else
                    Add.Debug("Infinite Volume is not connected with Aggregate");
                return true;
            }

            // Every other volume goes through the normal mandatory-connection check on Aggregate.
            return false;
        }
    }

    /// <summary>
    /// A vFiler whose RootStorage is null gets an error; any non-null root storage passes.
    /// </summary>
    public class VirtualFilerHasRootStorageSpecified : ValidatesSpecificProperty<VirtualFiler, ICanBeRootStorage>
    {
        public override string PropertyName { get { return "RootStorage"; } }

        protected override void ValidateProperty(ICanBeRootStorage rootStorage)
        {
            if (rootStorage == null)
            {
                Add.Error("vFiler does not have a root storage specified");
            }
        }

        /// <summary>
        /// Gives the readable description of this rule.
        /// </summary>
        public override string ToString()
        {
            return "vfiler has root storage specified";
        }
    }

    /// <summary>
    /// Compares the aggregate's summarized size with the size limit for its aggregate type on the
    /// storage system's bound platform and OS release.
    /// </summary>
    public class AggregateSizeDoesNotExceedBoundPlatformLimit: AggregateSizeValidator
    {
        private BoundPlatformOSRow boundPlatform;

        /// <summary>
        /// The bound platform is cached in a field here so Validate can use it. It is fetched
        /// before the base class does its own fetching.
        /// </summary>
        protected override void FetchBeforeValidation()
        {
            boundPlatform = GetValueAndAddTargets(a => a.Controller.StorageSystem.BoundPlatformIfKnown);
            base.FetchBeforeValidation();
        }

        protected override void Validate(Aggregate aggr)
        {
            // The aggregate type is read through the tracked lambda and not from the aggr
            // parameter. The same type selects the platform limit below.
            var aggrType = GetValueAndAddTargets(a => a.AggrType);
            AggregateDriveCountAndCapacitySummary summary;
            // The summary is built before the platform checks, so an ArgumentException from it is
            // reported as an error even when the platform is unknown.
            try
            {
                summary = GetAggregateSummary();
            }
            catch (ArgumentException ae)
            {
                var msg = string.Format("can't check aggregate size against platform limits: {0}", ae.Message);
                Add.Error(msg);
                return;
            }

            // An unknown platform is only a debug note, so the rule neither passes nor fails
            // loudly when there is nothing to compare against.
            if (boundPlatform == null)
            {
                Add.Debug("can't check aggregate size against platform limits: bound platform is not known");
                return;
            }

            // Types the platform doesn't list are skipped at debug level, which keeps
            // GetAggregateSizeLimitByType from being asked about them.
            if (!boundPlatform.IsAggregateTypeSupported(aggrType))
            {
                var msg = string.Format(
                    "can't check aggregate size against platform limits due to invalid aggregate type {0}",
                    aggrType);
                Add.Debug(msg);
                return;
            }

            var limit = boundPlatform.GetAggregateSizeLimitByType(aggrType);

            // A null summary ends the check silently.
            if (summary != null)
            {
                var total = summary.AggregateSize;
                // Only a strictly larger size fails. With a limit of 400 and a total of 420.5 the
                // error reads "aggregate size 420.5TiB exceeds ... of 400.0TiB", while a total of
                // exactly 400 passes. Both Value fields are compared as plain numbers.
                if (limit.Value < total.Value)
                {
                    var msg = string.Format("aggregate size {0:N1}TiB exceeds ONTAP {1} limit for {2} of {3:N1}TiB per {4} aggregate",
                                   total.Value,
                                   boundPlatform.OperatingSystemReleaseRow.FullVersionName,
                                   boundPlatform.PlatformModel,
                                   limit.Value,
                                   CurrentPart.AggrType);

                    Add.Error(msg);
                }
            }
        }
    }

    /// <summary>
    ///   Check that a 7-mode controller is licensed to run snapmirror when it has
    ///   snapmirror relationships.
    /// </summary>
    public class ControllerHasSnapMirrorLicenseIfRequired : ValidatesSpecificType<Controller>
    {
        /// <summary>
        /// Only storage systems that are not C-mode are checked; for C-mode the rule returns at
        /// once without any finding.
        /// </summary>
        protected override void Validate(Controller controller)
        {
            if (controller.StorageSystem.IsCMode)
                return;

            var snapmirrors = GetValueAndAddTargets(c => c.SnapshotReplicationRelationships);

            // A single non-LS SnapMirror among the controller's replication relationships is
            // enough to require the license. Relationships of other types are ignored by OfType.
            if (snapmirrors.OfType<SnapMirror>()
                .Where(s => !s.RelationshipType.Equals("LS")) // LS relationships do not need a license
                .Any())
            {
                // Licenses are looked up only when a license is needed; a null license collection
                // counts the same as one without the "snapmirror" key.
                var licenses = GetValueAndAddTargets(c => c.Licenses);

                if (licenses == null || !licenses.ContainsKey("snapmirror"))
                {
                    Add.Error("missing license: " + controller + " needs snapmirror");
                    return;
                }
            }
            else
            {
                // Reached when there are no SnapMirror relationships or all of them are LS.
                Add.Debug("controller does not require snapmirror license");
            }
        }
    }

    /// <summary>
    /// Flags a SnapMirror relationship whose destination is the very same object as its source.
    /// </summary>
    public class SnapMirrorDoesNotHaveSameSourceAndDestination:ValidatesSpecificProperty<SnapMirror, ITerminateSnapshotReplicationRelationship>
    {
        public override string PropertyName { get { return "Destination"; } }

        /// <summary>
        /// The == on an interface type is a reference comparison, so two distinct objects that
        /// describe the same endpoint are not flagged. The null test keeps a relationship with
        /// neither end set from being reported.
        /// </summary>
        protected override void ValidateProperty(ITerminateSnapshotReplicationRelationship destination)
        {
            if (destination == CurrentPart.Source && destination != null)
            {
                Add.Error("snapmirror relationship points back to itself");
                return;
            }
        }
    }

    public class ShelfCountWithinLimit : ValidatesSpecificProperty<StorageSystem, INotifiableCollection<Shelf>>
    {
        public override string PropertyName { get { return "Shelves"; } }

        protected override void ValidateProperty(INotifiableCollection<Shelf> value)
        {
            var drives = GetValueAndAddTargets(s => s.AllDrives);

            var shelfCount = value.Count;

            //The method IsShelfCountExceedMaxExtShelfLimit gets the maximum number of shelves
            //supported by the attached interconnect devices. The logic is to get the maximum value and works for combination of devices.
            bool retVal = CurrentPart.IsShelfCountExceedMaxExtShelfLimit();

            // The error depends only on the storage system's own
            // IsShelfCountExceedMaxExtShelfLimit result, not on the Shelves collection passed in.
            if (retVal)
            {
                Add.Error(string.Format("shelf count exceeds external shelf count limit"));
            }
        }
    }

    /// <summary>
    /// Check that a SnapMirror relationship has a valid looking schedule minutes.
    /// </summary>
    public class SnapMirrorScheduleMinutesIsWellFormed : ValidatesSpecificProperty<SnapMirror, string>
    {
        public override string PropertyName { get { return "SchedMinutes"; } }

        /// <summary>
        /// The schedule checks share one pattern. Empty or "-" gives a warning, "*" is an explicit
        /// success, a non-integer is an error and an out-of-range integer is a warning. Here "30"
        /// passes, "60" and "-1" warn, and lists such as "0,30" fail int.TryParse and become
        /// errors.
        /// </summary>
        protected override void ValidateProperty(string schedule)
        {
            if (string.IsNullOrEmpty(schedule) || "-".Equals(schedule))
            {
                Add.Warning("SnapMirror Schedule Minutes not specified.");
                return;
            }

            if ("*".Equals(schedule))
            {
                DeclareSuccess();
                return;
            }

            int minutes;
            if (!int.TryParse(schedule, out minutes))
            {
                Add.Error("Could not parse SnapMirror Schedule Minutes");
                return;
            }

            // The range is 0 to 59, both ends included.
            if (minutes < 0 || minutes > 59)
            {
                Add.Warning("SnapMirror Schedule Minutes out of range");
            }
        }
    }
    /// <summary>
    /// Check that a SnapMirror relationship has a valid looking schedule hours.
    /// </summary>
    public class SnapMirrorScheduleHoursIsWellFormed : ValidatesSpecificProperty<SnapMirror, string>
    {
        public override string PropertyName { get { return "SchedHours"; } }

        /// <summary>
        /// Follows the same pattern as the minutes check, with a valid range of 0 to 23; for
        /// example, "24" warns.
        /// </summary>
        protected override void ValidateProperty(string schedule)
        {
            if (string.IsNullOrEmpty(schedule) || "-".Equals(schedule))
            {
                Add.Warning("SnapMirror Schedule Hours not specified.");
                return;
            }

            if ("*".Equals(schedule))
            {
                DeclareSuccess();
                return;
            }

            int hours;
            if (!int.TryParse(schedule, out hours))
            {
                Add.Error("Could not parse SnapMirror Schedule Hours");
                return;
            }

            if (hours < 0 || hours > 23)
            {
                Add.Warning("SnapMirror Schedule Hours out of range");
            }
        }
    }

    /// <summary>
    /// Check that a SnapMirror relationship has a valid looking schedule day of week.
    /// </summary>
    public class SnapMirrorScheduleDaysOfWeekIsWellFormed : ValidatesSpecificProperty<SnapMirror, string>
    {
        public override string PropertyName { get { return "SchedDOW"; } }

        /// <summary>
        /// Follows the same pattern as the minutes check, with days of week from 0 to 6; "7" warns
        /// and "1,3" is a parse error.
        /// </summary>
        protected override void ValidateProperty(string schedule)
        {
            if (string.IsNullOrEmpty(schedule) || "-".Equals(schedule))
            {
                Add.Warning("SnapMirror Schedule Days Of Week not specified.");
                return;
            }

            if ("*".Equals(schedule))
            {
                DeclareSuccess();
                return;
            }

            int dow;
            if (!int.TryParse(schedule, out dow))
            {
                Add.Error("Could not parse SnapMirror Schedule Days of Week");
                return;
            }

            if (dow < 0 || dow > 6)
            {
                Add.Warning("SnapMirror Schedule Days of Week out of range");
            }
        }
    }

    /// <summary>
    /// Check that a SnapMirror relationship has a valid looking schedule day of month.
    /// </summary>
    public class SnapMirrorScheduleDaysOfMonthIsWellFormed : ValidatesSpecificProperty<SnapMirror, string>
    {
        public override string PropertyName { get { return "SchedDOM"; } }

        /// <summary>
        /// Follows the same pattern as the other schedule fields, but the lower bound is 1 rather
        /// than 0.
        /// </summary>
        protected override void ValidateProperty(string schedule)
        {
            if (string.IsNullOrEmpty(schedule) || "-".Equals(schedule))
            {
                Add.Warning("SnapMirror Schedule Days Of Month not specified.");
                return;
            }

            if ("*".Equals(schedule))
            {
                DeclareSuccess();
                return;
            }

            int dom;
            if (!int.TryParse(schedule, out dom))
            {
                Add.Error("Could not parse SnapMirror Days of Month");
                return;
            }

            // 28 is the upper limit on days of month supported by cron.pl
            if (dom < 1 || dom > 28)
            {
                // Days of month start at 1, so a day of month of 0 also gets a warning.
                Add.Warning("SnapMirror Schedule Days of Month out of range");
            }
        }
    }

    /// <summary>
    /// Check that a SnapMirror relationship has a valid filer_options_throttle
    /// </summary>
    public class SnapMirrorOptionsThrottleIsWellFormed : ValidatesSpecificProperty<SnapMirror, string>
    {
        public override string PropertyName { get { return "Throttle"; } }
        
        /// <summary>
        /// There is no "*" case here, so "*" is a parse error. Any non-negative integer passes,
        /// with no upper bound, and "-5" warns.
        /// </summary>
        protected override void ValidateProperty(string schedule)
        {
            if (string.IsNullOrEmpty(schedule) || "-".Equals(schedule))
            {
                Add.Warning("SnapMirror Throttle Kbs not specified.");
                return;
            }

            int kbs;
            if (!int.TryParse(schedule, out kbs))
            {
                Add.Error("Could not parse SnapMirror Schedule Throttle Kbs");
                return;
            }

            if (kbs < 0)
            {
                Add.Warning("SnapMirror Schedule Throttle Kbs out of range");
            }
        }
    }

    /// <summary>
    /// Check that a SnapMirror relationship has a valid filer_options_wsize.
    /// </summary>
    public class SnapMirrorOptionsWSizeIsWellFormed : ValidatesSpecificProperty<SnapMirror, string>
    {
        public override string PropertyName { get { return "WSize"; } }

        /// <summary>
        /// "default" is accepted without DeclareSuccess being called. Otherwise a non-negative
        /// integer is required and a negative one warns.
        /// </summary>
        protected override void ValidateProperty(string schedule)
        {
            if (string.IsNullOrEmpty(schedule) || "-".Equals(schedule))
            {
                Add.Warning("SnapMirror Schedule WSize not specified.");
                return;
            }

            if ("default".Equals(schedule))
                return;

            int wsize;
            if (!int.TryParse(schedule, out wsize))
            {
                Add.Error("Could not parse SnapMirror Schedule WSize");
                return;
            }

            if (wsize < 0)
            {
                Add.Warning("SnapMirror Schedule WSize out of range");
            }
        }
    }

    /// <summary>
    /// Check that a SnapMirror relationship has a valid filer_options_tries.
    /// </summary>
    public class SnapMirrorOptionsTriesIsWellFormed : ValidatesSpecificProperty<SnapMirror, string>
    {
        public override string PropertyName { get { return "Tries"; } }

        /// <summary>
        /// "unlimited" is accepted as it stands; any other value must be an integer, and a negative
        /// one warns.
        /// </summary>
        protected override void ValidateProperty(string schedule)
        {
            if (string.IsNullOrEmpty(schedule) || "-".Equals(schedule))
            {
                Add.Warning("SnapMirror Schedule Tries not specified.");
                return;
            }

            if ("unlimited".Equals(schedule))
                return;

            int tries;
            if (!int.TryParse(schedule, out tries))
            {
                Add.Error("Could not parse SnapMirror Schedule Tries");
                return;
            }

            if (tries < 0)
            {
                Add.Warning("SnapMirror Schedule Tries out of range");
            }
        }
    }


    /// <summary>
    /// Check that a SnapMirror relationship has a filer_options_retry.
    /// </summary>
    public class SnapMirrorOptionsRetryIsWellFormed : ValidatesSpecificProperty<SnapMirror, string>
    {
        public override string PropertyName { get { return "Retry"; } }

        /// <summary>
        /// Only presence is checked: any value other than empty or "-" passes without being parsed.
        /// </summary>
        protected override void ValidateProperty(string schedule)
        {
            if (string.IsNullOrEmpty(schedule) || "-".Equals(schedule))
            {
                Add.Warning("SnapMirror Schedule Retry not specified.");
                return;
            }
        }
    }

    /// <summary>
    /// Check that the name property of an IGroup is well formed.
    /// </summary>
    public class IGroupNameIsWellFormed : ValidatesSpecificProperty<IGroup, string>
    {
        public override string PropertyName { get { return "Name"; } }

        /// <summary>
        /// Name rules are left to ONTAPIdentifierIsOK; each problem text it reports is prefixed
        /// with "iGroup name " and raised as an error.
        /// </summary>
        protected override void ValidateProperty(string name)
        {
            ONTAPIdentifierIsOK.ValidateIGroupName(name, s => Add.Error("iGroup name " + s));
        }

        public override string ToString()
        {
            return "iGroup name is well formed";
        }
    }

    /// <summary>
    ///  Check that the derived interface group name doesn't clash with another interface group
    /// </summary>
    public class InterfaceGroupNameDoesNotClash : ValidatesSpecificPropertyForClashing<InterfaceGroup, string>
    {
        public override string PropertyName { get { return "Name"; } }

        /// <summary>
        /// The parts to compare names against are the interface groups built on the same base ports
        /// as this one.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<InterfaceGroup> FindPotentiallyClashingParts()
        {
            return FindHalfSiblingInterfaceGroupsInBasePorts();
        }
        /// <summary>
        /// Ports derived from each base port are flattened into one sequence and only
        /// InterfaceGroup instances are kept. A group that shares two base ports with this one
        /// appears twice, because SelectMany does not remove duplicates. Null BasePorts gives an
        /// empty sequence, so nothing can clash.
        /// </summary>
        private System.Collections.Generic.IEnumerable<InterfaceGroup> FindHalfSiblingInterfaceGroupsInBasePorts()
        {
            //enumerate base ports
            //for each base port get the set of derived ports - Ie.the interface group sitting on that eth port
            //cast the interface group to things
            //return the list of things.
            if (CurrentPart.BasePorts == null) return Enumerable.Empty<InterfaceGroup>();

            return CurrentPart.BasePorts
                .SelectMany(b => b.DerivedPorts)
                .OfType<InterfaceGroup>();
        }
    }
}
