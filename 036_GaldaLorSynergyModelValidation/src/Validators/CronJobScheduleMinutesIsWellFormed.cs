/*
 * Validates the five cron job schedule fields, one class per field: Minute, Hour, DayOfWeek,
 * DayOfMonth and Month. Each field is a comma-separated list. A null, empty or "-" value counts as
 * unset and gives only a debug note. Numeric fields give an error when any item is not all digits,
 * and a warning when an item is outside the field's range. Day and month names must match the full
 * English name exactly, including case. Hour, DayOfWeek and Month also accept the exact word
 * "all". The Minute check is the one that also reports a schedule with every field unset.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class CronJobScheduleMinutesIsWellFormed : ValidatesSpecificProperty<CronJob, string>
    {
        public override string PropertyName
        {
            get { return "Minute"; }
        }

        protected override void ValidateProperty(string minutes)
        {
            // The other four fields are fetched because the check below, for an unset Minute,
            // reads all of them from CurrentPart.
            GetValueAndAddTargets(a => a.DayOfMonth);
            GetValueAndAddTargets(a => a.DayOfWeek);
            GetValueAndAddTargets(a => a.Hour);
            GetValueAndAddTargets(a => a.Month);

            // An unset Minute is an error only when the other four fields are unset too. For
            // example, Minute "-" with Hour "3" gives a debug note, but all five set to "-" gives
            // the "not specified" error.
            if (!IsDefined(minutes)) {
                if (!IsDefined(CurrentPart.DayOfMonth) && !IsDefined(CurrentPart.Month) &&
                    !IsDefined(CurrentPart.DayOfWeek) && !IsDefined(CurrentPart.Hour)) {
                    Add.Error("cron job schedule is not specified.");
                }
                else {
                    Add.Debug(string.Format("cron job schedule Minute not specified."));
                }
                return;
            }

            // Empty items are kept, so "5,,10" yields an empty item that fails the digit test and
            // makes the value invalid.
            var scheduleValues = minutes.Split(',');
            if (scheduleValues.Any(s => !Regex.IsMatch(s.Trim(), "^\\d+$"))) {
                Add.Error(string.Format("cron job schedule Minute is invalid"));
                return;
            }

            // Parsing is untrimmed here; digit strings too large for an int count as out of range.
            if (scheduleValues.Any(s => { int n; return !int.TryParse(s, out n) || (n < 0) || (n > 59); })) {
                // "5,75" reaches this warning because 75 is above 59. A warning does not stop
                // validation the way the format error does.
                Add.Warning(string.Format("cron job schedule Minute out of range"));
            }
        }

        /// <summary>
        /// Treats null, "" and the placeholder "-" alike as "not set".
        /// </summary>
        private bool IsDefined(string str)
        {
            return !string.IsNullOrEmpty(str) && !"-".Equals(str);
        }
    }

    /// <summary>
    /// Validates Hour. It differs from Minute by accepting "all" and by allowing 0 to 23.
    /// </summary>
    public class CronJobScheduleHoursIsWellFormed : ValidatesSpecificProperty<CronJob, string>
    {
        public override string PropertyName
        {
            get { return "Hour"; }
        }

        protected override void ValidateProperty(string hours)
        {
            if (string.IsNullOrEmpty(hours) || "-".Equals(hours)) {
                Add.Debug(string.Format("cron job schedule Hour not specified."));
                return;
            }

            // The comparison is case-sensitive, so "All" falls through to the digit test and is
            // reported as invalid.
            if ("all".Equals(hours)) {
                DeclareSuccess();
                return;
            }

            var scheduleValues = hours.Split(',');
            if (scheduleValues.Any(s => !Regex.IsMatch(s.Trim(), "^\\d+$"))) {
                Add.Error(string.Format("cron job schedule Hou is invalid"));
                return;
            }

            // For example, "0,23" passes and "8,24" warns. Digits alone never exclude a negative
            // number, so in practice the lower bound only catches overflow.
            if (scheduleValues.Any(s => { int n; return !int.TryParse(s, out n) || (n < 0) || (n > 23); })) {
                Add.Warning(string.Format("cron job schedule Hour out of range"));
            }
        }
    }

    /// <summary>
    /// Validates DayOfWeek against full weekday names. It has no range check because the name
    /// pattern is already a closed set.
    /// </summary>
    public class CronJobScheduleDaysOfWeekIsWellFormed : ValidatesSpecificProperty<CronJob, string>
    {
        public override string PropertyName
        {
            get { return "DayOfWeek"; }
        }

        protected override void ValidateProperty(string daysOfWeek)
        {
            if (string.IsNullOrEmpty(daysOfWeek) || "-".Equals(daysOfWeek)) {
                Add.Debug(string.Format("cron job schedule Day Of Week not specified."));
                return;
            }

            if ("all".Equals(daysOfWeek)) {
                DeclareSuccess();
                return;
            }

            var scheduleValues = daysOfWeek.Split(',');
            // Each item is trimmed, so "Monday, Friday" passes, but "monday" and "Mon" are errors.
            if (
                scheduleValues.Any(
                    s =>
                    !Regex.IsMatch(s.Trim(), "^(Sunday|Monday|Tuesday|Wednesday|Thursday|Friday|Saturday)$"))) {
                Add.Error(string.Format("cron job schedule Day Of Week is invalid"));
                return;
            }

            DeclareSuccess();
        }
    }

    /// <summary>
    /// Validates DayOfMonth. There is no "all" branch, so "all" fails the digit test and is
    /// reported as invalid.
    /// </summary>
    public class CronJobScheduleDaysOfMonthIsWellFormed : ValidatesSpecificProperty<CronJob, string>
    {
        public override string PropertyName
        {
            get { return "DayOfMonth"; }
        }
        protected override void ValidateProperty(string daysOfMonth)
        {
            if (string.IsNullOrEmpty(daysOfMonth) || "-".Equals(daysOfMonth)) {
                Add.Debug(string.Format("cron job schedule Day Of Month not specified."));
                return;
            }

            var scheduleValues = daysOfMonth.Split(',');
            if (scheduleValues.Any(s => !Regex.IsMatch(s.Trim(), "^\\d+$")))
            {
                Add.Error(string.Format("cron job schedule Day Of Month is invalid"));
                return;
            }

            // The range is 1 to 31 with no per-month limit: "0" warns, while "31" passes even
            // alongside February.
            if (scheduleValues.Any(s => { int n; return !int.TryParse(s, out n) || (n < 1) || (n > 31); }))
            {
                Add.Warning(string.Format("cron job schedule Day Of Month out of range"));
            }
        }
    }

    /// <summary>
    /// Validates Month by full, case-sensitive English month names, with "all" accepted.
    /// </summary>
    public class CronJobScheduleMonthIsWellFormed : ValidatesSpecificProperty<CronJob, string>
    {
        public override string PropertyName
        {
            get { return "Month"; }
        }
        protected override void ValidateProperty(string months)
        {
            if (string.IsNullOrEmpty(months) || "-".Equals(months)) {
                Add.Debug(string.Format("cron job schedule Month not specified."));
                return;
            }

            if ("all".Equals(months)) {
                DeclareSuccess();
                return;
            }

            var scheduleValues = months.Split(',');
            if (scheduleValues.Any(s => !Regex.IsMatch(s.Trim(), "^(January|February|March|April|May|June|July|August|September|October|November|December)$"))) {
                Add.Error(string.Format("cron job schedule Month is not valid"));
                return;
            }

            DeclareSuccess();
        }
    }
}
