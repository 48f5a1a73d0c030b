/*
 * Turns a controller's volumes into volume CLI commands, in one of two dialects picked by the
 * storage system's IsCMode flag. BuildCommand stores the controller in a field, which the
 * CreateVolume property then reads. Each dialect filters out root volumes and volumes with no
 * provisioned size, then writes a create line per volume, followed by lines for snapshot reserve,
 * autodelete, autosize, options, schedules and deduplication, each built from the volume's
 * string-keyed settings dictionaries. The 7-mode options step also overwrites SnapLock entries in
 * the volume's own settings, so that change stays on the Volume object after the call.
 */
using System;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Reports.Util;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class VolumeCommand : ICreateFilerCommand
    {
        /// <summary>
        /// Set only by BuildCommand; the private properties below read it.
        /// </summary>
        private Controller controller;

        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            // Trim drops the trailing newlines, including the blank line that ends each C-mode
            // volume.
            return CreateVolume.Trim();
        }

        private string CreateVolume
        {
            get
            {
                return controller.StorageSystem.IsCMode ? CreateCModeVolume : CreateSevenModeVolume;
            }
        }

        private string CreateCModeVolume
        {
            get
            {
                var sb = new StringBuilder();

                // Only flexible volumes are given: positive size, an owning vserver, a
                // non-traditional aggregate, not an InfiniVol constituent and not a root volume. A
                // volume with a null VServer is skipped, so the helpers below can read
                // VServer.Name without a check.
                controller.Volumes.Where(volume => volume.ProvisionedSize_Bytes > 0 && volume.VServer != null && !volume.Aggregate.IsTradVolume && !volume.IsInfiniVolConstituent && !volume.IsRootVolume()).ToList().ForEach(
                    delegate(Volume volume)
                    {
                        // Each helper returns either an empty string or a fragment that starts
                        // with a space, so they can be placed side by side in the format string.
                        string cmd = string.Format("volume create -vserver {0} -volume {1} -aggregate {2} -size {3}{4}{5}{6}{7}{8}",
                            volume.VServer.Name,
                            volume.Name,
                            volume.Aggregate.Name,
                            GetVolSizeSetting(volume),
                            SpaceGuaranteeCMode(volume),
                            SecurityStyleCMode(volume),
                            JunctionPath(volume),
                            NVFailOption(volume),
                            ExportPolicy(volume));
                        sb.AppendLine(cmd);
                        // Every C-mode volume gets autosize, snapshot-space, autodelete and
                        // efficiency lines, then a blank line that separates it from the next
                        // volume.
                        AutoGrowCMode(sb, volume);
                        SnapReserveCMode(sb, volume);
                        AutoDeleteCMode(sb, volume);
                        DeduplicationCMode(sb, volume);
                        sb.AppendLine();
                    });
                return sb.ToString();
            }
        }

        private void AutoGrowCMode(StringBuilder sb, Volume volume)
        {
            if (volume.AutoGrowSettings.Count > 0)
            {
                // An empty settings dictionary gives a plain "-is-enabled off". Otherwise
                // -is-enabled takes the "state" value, or "off" when that key is missing. For
                // example, state "on" with increment-size "10g" gives "volume autosize -vserver
                // vs1 -volume v1 -increment-size 10g -is-enabled on".
                sb.AppendLine(string.Format("volume autosize -vserver {0} -volume {1}{2} -is-enabled {3}",
                    volume.VServer.Name,
                    volume.Name,
                    GetAutoGrowSettingsCMode(volume),
                    volume.AutoGrowSettings.ContainsKey("state") ? volume.AutoGrowSettings["state"] : "off"));
            }
            else
            {
                sb.AppendLine(string.Format("volume autosize -vserver {0} -volume {1} -is-enabled off",
                    volume.VServer.Name,
                    volume.Name));
            }
        }

        private string GetAutoGrowSettingsCMode(Volume volume)
        {
            var settings = new StringBuilder();
            volume.AutoGrowSettings.Keys.Where(key => !key.Equals("state")).ToList().ForEach(delegate(string key)
                {
                    //no values for grow increment/max size appears if the value is 0, thus will fail the command when increment-size 0 or max-size 0
                    if (!volume.AutoGrowSettings[key].StartsWith("0"))
                    {
                        // Only "increment-size" maps to -increment-size; every other key except
                        // "state" is written as -maximum-size.
                        string option = key.Equals("increment-size") ? "-increment-size" : "-maximum-size";
                        settings.AppendFormat(" {0} {1}", option, volume.AutoGrowSettings[key]);
                    }
                });
            return settings.ToString().TrimEnd();
        }
        private void SnapReserveCMode(StringBuilder sb, Volume volume)
        {
            sb.AppendLine(string.Format("volume modify -vserver {0} -volume {1} -percent-snapshot-space {2}",
                volume.VServer.Name,
                volume.Name,
                volume.SnapReserve_Pct));
        }

        private void AutoDeleteCMode(StringBuilder sb, Volume volume)
        {
            // A count above 1 is used because a single entry is taken to be only the enabled/state
            // flag, with no other options to set. An "enabled" value, or else a "state" value, of
            // false or off keeps autodelete disabled.
            string autoDeleteState = volume.SnapshotAutoDeleteSettings.ContainsKey("enabled") ? volume.SnapshotAutoDeleteSettings["enabled"] : volume.SnapshotAutoDeleteSettings.ContainsKey("state") ? volume.SnapshotAutoDeleteSettings["state"] : null;
            if (volume.SnapshotAutoDeleteSettings.Count > 1 &&
                !string.Equals(autoDeleteState, "false", StringComparison.OrdinalIgnoreCase) && !string.Equals(autoDeleteState, "off", StringComparison.OrdinalIgnoreCase))
            {
                sb.AppendLine(string.Format("volume snapshot autodelete modify -vserver {0} -volume {1} -enabled {2}",
                    volume.VServer.Name,
                    volume.Name,
                    "true"));//As its setting has switched to enabled and state will not be used in CMode
                // The second line carries every remaining option. Only "enabled" and "state" are
                // left out, since the line above already set the enabled flag.
                sb.AppendLine(string.Format("volume snapshot autodelete modify -vserver {0} -volume {1}{2}",
                    volume.VServer.Name,
                    volume.Name,
                    GetAutoDeleteSettingsCMode(volume)));
            }
            else
            {
                sb.AppendLine(string.Format("volume snapshot autodelete modify -vserver {0} -volume {1} -enabled false",
                    volume.VServer.Name,
                    volume.Name));
            }
        }

        private string GetAutoDeleteSettingsCMode(Volume volume)
        {
            var settings = new StringBuilder();
            volume.SnapshotAutoDeleteSettings.Keys.Where(key => !key.Equals("enabled") && !key.Equals("state")).ToList().ForEach(delegate(string key)
                {
                    // Underscores in keys become dashes, so "target_free_space" is written as
                    // "-target-free-space".
                    settings.AppendFormat(" -{0} {1}", key.Replace("_", "-"), volume.SnapshotAutoDeleteSettings[key]);
                });
            return settings.ToString().TrimEnd();
        }

        private void DeduplicationCMode(StringBuilder sb, Volume volume)
        {
            // The "deduplication" value must parse as a bool ("true" or "false", any case). A
            // missing key gives "off", so every C-mode volume gets an efficiency on or off line.
            string switchOption = volume.DedupeSettings.ContainsKey("deduplication") ? bool.Parse(volume.DedupeSettings["deduplication"]) ? "on" : "off" : "off";
            sb.AppendLine(string.Format("volume efficiency {0} -vserver {1} -volume {2}",
                switchOption,
                volume.VServer.Name,
                volume.Name));
            // The schedule line names the volume by -path /vol/name, while the line above uses
            // -volume.
            if (volume.DedupeSettings.ContainsKey("schedule"))
                sb.AppendLine(string.Format("volume efficiency modify -vserver {0} -path /vol/{1} -schedule {2}",
                    volume.VServer.Name,
                    volume.Name,
                    volume.DedupeSettings["schedule"]));
        }

        private string SpaceGuaranteeCMode(Volume volume)
        {
            // Always written, using the volume's own guarantee type.
            return string.Format(" -space-guarantee {0}", volume.GetVolumeGuaranteType());
        }

        private string SecurityStyleCMode(Volume volume)
        {
            if (!string.IsNullOrEmpty(volume.SecurityStyle))
                return string.Format(" -security-style {0}", volume.SecurityStyle);
            else
                return string.Empty;
        }

        private string JunctionPath(Volume volume)
        {
            if (!string.IsNullOrEmpty(volume.JunctionPath))
                return string.Format(" -junction-path {0}", volume.JunctionPath);
            else
                return string.Empty;
        }

        private string NVFailOption(Volume volume)
        {
            // Always written; a volume without an "nvfail" option gets "off".
            return string.Format(" -nvfail {0}", volume.Options.ContainsKey("nvfail") ? volume.Options["nvfail"] : "off");
        }

        private string ExportPolicy(Volume volume)
        {
            var cmd = string.Empty;
            // A policy object with an empty name is treated the same as no policy.
            if (volume.ExportPolicy != null && !string.IsNullOrEmpty(volume.ExportPolicy.Name))
                cmd = string.Format(" -policy {0}", volume.ExportPolicy.Name);
            return cmd;
        }

        private string CreateSevenModeVolume
        {
            get
            {
                var sb = new StringBuilder();

                // Unlike C-mode, traditional-aggregate volumes are kept here and no vserver is
                // needed. Volumes are not separated by blank lines.
                controller.Volumes.Where(volume => volume.ProvisionedSize_Bytes > 0 && !volume.IsRootVolume()).ToList().ForEach(
                    delegate(Volume volume)
                    {
                        bool tradVolumeCmdCanBeGenerated = true;

                        // A volume on a traditional aggregate is created with its aggregate in one
                        // command built from the disks. When no drives are found, nothing at all
                        // is written for that volume, including every follow-up step below.
                        if (volume.Aggregate.IsTradVolume)
                        {
                            tradVolumeCmdCanBeGenerated = CanTrdationalVolumeCommandsBeGenerated(sb, volume);
                        }
                        else
                        {
                            // Gives e.g. "vol create vol1 -l en_US -s volume aggr1 100g". Language
                            // is optional, and guarantee, aggregate and size are always present.
                            var cmd = string.Format("vol create {0}{1} -s {2} {3} {4}",
                            volume.Name,
                            GetLanguageSetting(volume),
                            volume.GetVolumeGuaranteType(),
                            volume.Aggregate.Name,
                            GetVolSizeSetting(volume));
                            sb.AppendLine(cmd);
                        }

                        if (tradVolumeCmdCanBeGenerated)
                        {
                            SnapReserveSevenMode(sb, volume);
                            SnapAutoDeleteSevenMode(sb, volume);
                            AutoGrowSevenMode(sb, volume);
                            OptionsSevenMode(sb, volume);
                            SecurityStyleSevenMode(sb, volume);
                            SnapshotScheduleSevenMode(sb, volume);
                            DeduplicationSevenMode(sb, volume);
                        }
                    });

                return sb.ToString();
            }
        }

        /// <summary>
        /// The drive with the smallest right-sized capacity sets the per-disk size, and the command
        /// asks for as many disks as the aggregate holds, e.g. "14@&lt;size&gt;".
        /// </summary>
        private bool CanTrdationalVolumeCommandsBeGenerated(StringBuilder sb, Volume volume)
        {
            var firstDrive = volume.Aggregate.Drives.OrderBy(d => d.CapacitySummary.RightSizedCapacity.Value).FirstOrDefault();
            if (firstDrive == null)
            {
                return false;
            }

            sb.AppendLine(GenerateTradVolCreateCommand(volume.Aggregate.Name,
                                                volume.Aggregate.IsSyncMirrored ? "-m" : string.Empty,
                                                volume.Aggregate.RaidSize,
                                                volume.Aggregate.RAIDType.ToString().ToLower(),
                                                volume.Aggregate.Drives.Count,
                                                Util.Util.GetDriveSizeForAggregateCommands(firstDrive),
                                                SnapLockLicense(volume),
                                                GetLanguageSetting(volume)));

            return true;
        }

        private string GenerateTradVolCreateCommand(string aggrName, string mirror, int rgsize, string raidType, int diskCount, string ontapSize, string snaplock, string language)
        {
            // The aggregate name is used as the volume name. A non-mirrored aggregate leaves the
            // mirror slot empty, and the SnapLock and language fragments carry their own leading
            // spaces.
            string cmd = string.Format("vol create {0} {1} -r {2} -t {3} {4}@{5}{6}{7}",
                                       aggrName,
                                       mirror,
                                       rgsize,
                                       raidType,
                                       diskCount,
                                       ontapSize,
                                       snaplock,
                                       language);

            return cmd;
        }

        /// <summary>
        /// When both enterprise and compliance are true, enterprise wins, giving " -L enterprise".
        /// Each value present must parse as a bool.
        /// </summary>
        private string SnapLockLicense(Volume volume)
        {
            if ((volume.SnapLockSettings.ContainsKey("enterprise") && bool.Parse(volume.SnapLockSettings["enterprise"])) ||
                (volume.SnapLockSettings.ContainsKey("compliance") && bool.Parse(volume.SnapLockSettings["compliance"])))
            {
                string licenseType = volume.SnapLockSettings.ContainsKey("enterprise") && bool.Parse(volume.SnapLockSettings["enterprise"]) ? "enterprise" : "compliance";
                return string.Format(" -L {0}", licenseType);

            }
            return string.Empty;
        }

        private void SnapReserveSevenMode(StringBuilder sb, Volume volume)
        {
            // A traditional volume takes the aggregate's SnapReserve as a fraction times 100,
            // rounded, e.g. 0.05 gives 5. Any other volume uses its own percentage.
            sb.AppendLine(string.Format("snap reserve {0} {1}",
                volume.Name,
                volume.Aggregate.IsTradVolume ? decimal.Round(volume.Aggregate.SnapReserve.Value * 100) : volume.SnapReserve_Pct));
        }

        private void SnapAutoDeleteSevenMode(StringBuilder sb, Volume volume)
        {
            // "enabled" takes priority over "state". With neither key the state stays "off".
            string autoDeleteState = "off";
            if (volume.SnapshotAutoDeleteSettings.ContainsKey("enabled"))
            {
                autoDeleteState = volume.SnapshotAutoDeleteSettings["enabled"];
            }
            else if (volume.SnapshotAutoDeleteSettings.ContainsKey("state"))
            {
                autoDeleteState = volume.SnapshotAutoDeleteSettings["state"];
            }
            
            // The match is exact and case-sensitive, so only "on" turns autodelete on; "On" or
            // "true" write "off".
            if (volume.SnapshotAutoDeleteSettings.Count > 0 && string.Equals(autoDeleteState, "on"))
            {
                string autoDeleteOn = string.Format("snap autodelete {0}", volume.Name); //Going to use this quite a lot so cache it
                sb.AppendLine(string.Format("{0} on", autoDeleteOn));
                // Unlike the C-mode form, each option gets its own line with the key unchanged,
                // e.g. "snap autodelete vol1 trigger volume".
                volume.SnapshotAutoDeleteSettings.Keys.Where(key => !key.Equals("enabled") && !key.Equals("state")).ToList().ForEach(delegate(string key)
                {
                    sb.AppendLine(string.Format("{0} {1} {2}", autoDeleteOn, key, volume.SnapshotAutoDeleteSettings[key]));
                });
            }
            else
            {
                sb.AppendLine(string.Format("snap autodelete {0} off", volume.Name));
            }
        }

        private void AutoGrowSevenMode(StringBuilder sb, Volume volume)
        {
            if (volume.AutoGrowSettings.Count > 0)
            {
                // The state goes last with no flag, e.g. "vol autosize vol1 -i 10g on". A missing
                // "state" gives "off".
                sb.AppendLine(string.Format("vol autosize {0}{1} {2}",
                    volume.Name,
                    GetAutoGrowSettingsSevenMode(volume),
                    volume.AutoGrowSettings.ContainsKey("state") ? volume.AutoGrowSettings["state"] : "off"));
            }
            else
            {
                sb.AppendLine(string.Format("vol autosize {0} off", volume.Name));
            }
        }

        private string GetAutoGrowSettingsSevenMode(Volume volume)
        {
            var settings = new StringBuilder();
            volume.AutoGrowSettings.Keys.Where(key => !key.Equals("state")).ToList().ForEach(delegate(string key)
            {
                //no values for grow increment/max size appears if the value is 0, thus will fail the command when increment-size 0 or max-size 0
                if (!volume.AutoGrowSettings[key].StartsWith("0"))
                {
                    // "increment-size" maps to -i, and every other key except "state" maps to -m.
                    string option = key.Equals("increment-size") ? "-i" : "-m";
                    settings.AppendFormat(" {0} {1}", option, volume.AutoGrowSettings[key]);
                }
            });
            return settings.ToString().TrimEnd();
        }

        private void OptionsSevenMode(StringBuilder sb, Volume volume)
        {
            if (volume.Options.Count > 0)
            {
                // root, guarantee and language are left out: guarantee and language are given in
                // the create line.
                volume.Options.Keys.Where(key => !key.Equals("root") && !key.Equals("guarantee") && !key.Equals("language")).ToList().ForEach(delegate(string key)
                {
                    sb.AppendLine(string.Format("vol options {0} {1} {2}", volume.Name, key, volume.Options[key]));
                });
            }

            // Fractional reserve is written only when it differs from what the guarantee type
            // leaves it at: below 100 for "volume", above 0 for "none".
            if ((volume.GetVolumeGuaranteType() == "volume" && volume.FractionalReserve_Pct < 100) ||
                (volume.GetVolumeGuaranteType() == "none" && volume.FractionalReserve_Pct > 0))
            {
                //ATM not able to set this at the volume guarantee type
                sb.AppendLine(string.Format("vol options {0} fractional_reserve {1}", volume.Name, volume.FractionalReserve_Pct));
            }

            // For flexible volumes, enterprise or compliance SnapLock is cleared in the volume's
            // own dictionary, so IsEnterprise and IsCompliance return false from here on for that
            // Volume object.
            if(!volume.Aggregate.IsTradVolume) {
                if (IsEnterprise(volume) || IsCompliance(volume)) {
                    volume.SnapLockSettings["none"] = "true";
                    volume.SnapLockSettings["compliance"] = "false";
                    volume.SnapLockSettings["enterprise"] = "false";
                    volume.SnapLockSettings["infinite_default"] = "false";
                    volume.SnapLockSettings["infinite_max"] = "false";
					volume.SnapLockSettings["default_period"] = "0";
					volume.SnapLockSettings["max_period"] = "0";
                }
            }

            // After that reset, a flexible volume reaches this branch only through its aggregate's
            // SnapLock type, and its periods then read as "0" plus the unit letter, e.g. "0d".
            if (IsEnterprise(volume) || IsCompliance(volume) || (!volume.Aggregate.IsTradVolume && volume.Aggregate.SnapLock != SnapLockType.None)) {
                sb.AppendLine(string.Format("vol options {0} snaplock_default_period {1}", volume.Name, GetSnapLockDefaultPeriod(volume)));
                sb.AppendLine(string.Format("vol options {0} snaplock_maximum_period {1}", volume.Name, GetSnapLockMaximumPeriod(volume)));
            }
        }

        /// <summary>
        /// Infinite wins over the numeric period. Otherwise the result is the period plus the
        /// lower-cased first letter of its type, e.g. "30" and "Days" give "30d". With no type the
        /// unit is "d".
        /// </summary>
        private static string GetSnapLockDefaultPeriod(Volume volume) {
            if (volume.SnapLockSettings.ContainsKey("infinite_default") && bool.Parse(volume.SnapLockSettings["infinite_default"])) return "infinite";

            return string.Format("{0}{1}", volume.SnapLockSettings["default_period"], (volume.SnapLockSettings.ContainsKey("default_period_type")
                                                                                                                 ? volume.SnapLockSettings["default_period_type"].Substring(0, 1).ToLower() : "d"));
        }

        private static string GetSnapLockMaximumPeriod(Volume volume) {
            if (volume.SnapLockSettings.ContainsKey("infinite_max") && bool.Parse(volume.SnapLockSettings["infinite_max"])) return "infinite";
            return string.Format("{0}{1}", volume.SnapLockSettings["max_period"], (volume.SnapLockSettings.ContainsKey("max_period_type")
                                                                                                                 ? volume.SnapLockSettings["max_period_type"].Substring(0, 1).ToLower() : "d"));
        }

        /// <summary>
        /// The security style is set on the volume root as a qtree path, e.g. "qtree security
        /// /vol/vol1 unix".
        /// </summary>
        private void SecurityStyleSevenMode(StringBuilder sb, Volume volume)
        {
            if (!string.IsNullOrEmpty(volume.SecurityStyle))
            {
                sb.AppendLine(string.Format("qtree security /vol/{0} {1}", volume.Name, volume.SecurityStyle));
            }
        }

        private void SnapshotScheduleSevenMode(StringBuilder sb, Volume volume)
        {
            if (volume.SnapshotScheduleSettings.Count > 0)
            {
                // Missing counts become "0", and SnapSched is attached with "@". For example,
                // weekly 0, daily 2, hourly 6 and SnapSched "8,12,16" give "snap sched vol1 0 2
                // 6@8,12,16".
                var schedOn = string.IsNullOrEmpty(volume.SnapSched) ? string.Empty : "@" + volume.SnapSched;
                var weeklySchedule = volume.SnapshotScheduleSettings.ContainsKey("weekly") ? volume.SnapshotScheduleSettings["weekly"] : "0";
                var dailySchedule = volume.SnapshotScheduleSettings.ContainsKey("daily") ? volume.SnapshotScheduleSettings["daily"] : "0";
                var hourlySchedule = volume.SnapshotScheduleSettings.ContainsKey("hourly") ? volume.SnapshotScheduleSettings["hourly"] : "0";
                sb.AppendLine(string.Format("snap sched {0} {1} {2} {3}{4}",
                    volume.Name,
                    weeklySchedule,
                    dailySchedule,
                    hourlySchedule,
                    schedOn));
            }
        }

        private void DeduplicationSevenMode(StringBuilder sb, Volume volume)
        {
            // Any entry at all turns sis on, whatever its value. A missing schedule leaves the
            // schedule as it is.
            if (volume.DedupeSettings.Count > 0)
            {
                sb.AppendLine(string.Format("sis on /vol/{0}", volume.Name));
                if (volume.DedupeSettings.ContainsKey("schedule"))
                    sb.AppendLine(string.Format("sis config -s {0} /vol/{1}", volume.DedupeSettings["schedule"], volume.Name));
            }
        }

        private string GetLanguageSetting(Volume volume)
        {
            // Returns " -l <language>" with a leading space, so it can be appended straight after
            // a name.
            if(volume.Options.ContainsKey("language"))
            {
                return string.Format(" -l {0}", volume.Options["language"]);
            }

            return string.Empty;
        }

        private string GetVolSizeSetting(Volume volume)
        {
            // Sizes under 1 GiB are written in whole MiB, e.g. half a GiB gives "512m". Larger
            // sizes are given in whole GiB with F0 rounding, e.g. 10.4 GiB gives "10g".
            decimal volSizeGiB = SizeConverter.ConvertByteToSizeInUnit(volume.ProvisionedSize_Bytes, "GiB");

            if (volSizeGiB < 1)
            {
                decimal volSizeMiB = SizeConverter.ConvertByteToSizeInUnit(volume.ProvisionedSize_Bytes, "MiB");
                return string.Format("{0:F0}m", volSizeMiB);
            }

            return string.Format("{0:F0}g", volSizeGiB);
        }

        /// <summary>
        /// A missing key counts as false. A value present must parse as a bool.
        /// </summary>
        private bool IsEnterprise(Volume volume)
        {
            if(!volume.SnapLockSettings.ContainsKey("enterprise"))
            {
                return false;
            }

            return bool.Parse(volume.SnapLockSettings["enterprise"]);
        }

        private bool IsCompliance(Volume volume)
        {
            if(!volume.SnapLockSettings.ContainsKey("compliance"))
            {
                return false;
            }

            return bool.Parse(volume.SnapLockSettings["compliance"]);
        }

        /// <summary>
        /// Like the period methods above, a missing "infinite_default" key counts as false.
        /// </summary>
        private bool IsInfiniteDefaultPeriod(Volume volume)
        {
            if (!volume.SnapLockSettings.ContainsKey("infinite_default"))
            {
                return false;
            }

            return bool.Parse(volume.SnapLockSettings["infinite_default"]);
        }

        private bool IsInfiniteMaximumPeriod(Volume volume)
        {
            if (!volume.SnapLockSettings.ContainsKey("infinite_max"))
            {
                return false;
            }

            return bool.Parse(volume.SnapLockSettings["infinite_max"]);
        }

    }
}
