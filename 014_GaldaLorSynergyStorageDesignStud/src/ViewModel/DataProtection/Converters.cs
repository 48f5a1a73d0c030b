/*
 * WPF binding converters turn SnapMirror settings and schedule fields into display text. When a
 * value is missing they substitute a placeholder: "-", "default", "unlimited", "always" or an
 * empty string. Each single-value converter pairs its IValueConverter method with overloads that
 * take a raw string or a whole SnapMirror, so code can produce the same text without a binding.
 * OptionsConverter and ScheduleConverter join several bound values, or the fields of one object,
 * into a single summary line, and ScheduleConverter's SnapMirror overload reuses the per-field
 * converters. The file also holds a navigation view model that opens the SnapMirror or SnapVault
 * editor, a converter that picks one name out of a replication endpoint, and a reflection-based
 * converter that reads a property named by the binding parameter.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using System.Text;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using System.Reflection;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
    /// <summary>
    /// Shows the throttle value. Unlike its siblings, its placeholder is the empty string, and
    /// ConvertBack returns the edited value unchanged even when it is empty.
    /// </summary>
    public class KbsConverter : IValueConverter
    {
        public object Convert(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            // The cast accepts null, which maps to the empty string, but any bound value that is
            // not a string throws InvalidCastException.
            return Convert((string)value);
        }

        public static string Convert(SnapMirror selectedSnapMirror)
        {
            if (selectedSnapMirror == null)
            {
                return string.Empty;
            }
            else
            {
                return selectedSnapMirror.Throttle;
            }
        }

        public static string Convert(string val)
        {
            return val ?? string.Empty;
        }

        public object ConvertBack(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Maps a missing window size to "default" in both directions, so clearing the field in the
    /// view stores the literal "default" rather than null or an empty string.
    /// </summary>
    public class WSizeConverter : IValueConverter
    {
        public object Convert(object value,
                                    System.Type targetType,
                                    object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            return Convert((string)value);
        }

        public static string Convert(SnapMirror selectedSnapMirror)
        {
            if (selectedSnapMirror == null)
            {
                return "default";
            }
            else
            {
                return selectedSnapMirror.WSize;
            }
        }

        public static string Convert(string val)
        {
            return val ?? "default";
        }
        public object ConvertBack(object value,
                                    System.Type targetType,
                                    object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            // IsNullOrEmpty covers both a null binding value and a cleared text box; a value that
            // is not a string throws on the cast.
            if (string.IsNullOrEmpty((string)value))
            {
                return "default";
            }
            return value;
        }
    }

    /// <summary>
    /// Follows the same pattern with "unlimited" as the placeholder: a null Tries shows as
    /// "unlimited", and an emptied field writes "unlimited" back.
    /// </summary>
    public class TriesConverter : IValueConverter
    {
        public object Convert(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            return Convert((string)value);
        }

        public static string Convert(SnapMirror selectedSnapMirror)
        {
            if (selectedSnapMirror == null)
            {
                return "unlimited";
            }
            else
            {
                return selectedSnapMirror.Tries;
            }
        }

        public static string Convert(string val)
        {
            return val ?? "unlimited";
        }

        public object ConvertBack(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return "unlimited";
            }
            return value;
        }
    }

    /// <summary>
    /// Uses the placeholder "-", the same one ScheduleConverter uses, so a missing minute looks the
    /// same in its own field and in the schedule summary.
    /// </summary>
    public class MinutesConverter : IValueConverter
    {
        public object Convert(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            return Convert((string)value);
        }

        public static string Convert(SnapMirror selectedSnapMirror)
        {
            if (selectedSnapMirror == null)
            {
                return "-";
            }
            else
            {
                return selectedSnapMirror.SchedMinutes;
            }
        }

        /// <summary>
        /// Only null is replaced; an empty string stays empty, so ScheduleConverter's SnapMirror
        /// overload can emit an empty field between two spaces.
        /// </summary>
        public static string Convert(string val)
        {
            return val ?? "-";
        }

        public object ConvertBack(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return "-";
            }
            return value;
        }
    }

    /// <summary>
    /// Same scheme as MinutesConverter, applied to SchedHours.
    /// </summary>
    public class HoursConverter : IValueConverter
    {
        public object Convert(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            return Convert((string)value);
        }

        public static string Convert(SnapMirror selectedSnapMirror)
        {
            if (selectedSnapMirror == null)
            {
                return "-";
            }
            else
            {
                return selectedSnapMirror.SchedHours;
            }
        }

        public static string Convert(string val)
        {
            return val ?? "-";
        }

        public object ConvertBack(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return "-";
            }
            return value;
        }
    }

    /// <summary>
    /// Same scheme, applied to SchedDOM; in the schedule summary this field comes last, after the
    /// day of week.
    /// </summary>
    public class DaysOfMonthConverter : IValueConverter
    {
        public object Convert(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            return Convert((string)value);
        }

        public static string Convert(SnapMirror selectedSnapMirror)
        {
            if (selectedSnapMirror == null)
            {
                return "-";
            }
            else
            {
                return selectedSnapMirror.SchedDOM;
            }
        }

        public static string Convert(string val)
        {
            return val ?? "-";
        }

        public object ConvertBack(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return "-";
            }
            return value;
        }
    }

    /// <summary>
    /// Same scheme, applied to SchedDOW; in the schedule summary this field comes third, before the
    /// day of month.
    /// </summary>
    public class DaysOfWeekConverter : IValueConverter
    {
        public object Convert(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            return Convert((string)value);
        }

        public static string Convert(SnapMirror selectedSnapMirror)
        {
            if (selectedSnapMirror == null)
            {
                return "-";
            }
            else
            {
                return selectedSnapMirror.SchedDOW;
            }
        }

        public static string Convert(string val)
        {
            return val ?? "-";
        }

        public object ConvertBack(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return "-";
            }
            return value;
        }
    }

    /// <summary>
    /// Unlike the other single-value converters, its overloads are instance methods reading the
    /// retries array, so callers need a converter instance. The first entry, "always", is the
    /// placeholder in both directions.
    /// </summary>
    public class RetryConverter : IValueConverter
    {
        private string[] retries = { "always" };

        public object Convert(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            return Convert((string)value);
        }

        public string Convert(SnapMirror selectedSnapMirror)
        {
            if (selectedSnapMirror == null)
            {
                return retries[0];
            }
            return selectedSnapMirror.Retry;
        }

        public string Convert(string val)
        {
            return val ?? retries[0];
        }

        public object ConvertBack(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return retries[0];
            }
            return value;
        }
    }

    /// <summary>
    /// Builds a semicolon-terminated list of key-value entries from bound values, choosing the
    /// layout by how many values the MultiBinding supplies.
    /// </summary>
    public class OptionsConverter : IMultiValueConverter
    {
        readonly string[] retries = { "always" };

        public object Convert(object[] value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            // Three values give the short layout with a Type entry, where a null type becomes
            // "DP": {"100","5",null} becomes "Kbs-100;Tries-5;Type-DP;".
            if (value.Length == 3)
            {
                var builder = new StringBuilder();
                // String concatenation turns a null value into nothing, so a missing Kbs shows as
                // "Kbs-;" rather than throwing.
                builder.Append("Kbs" + "-" + value[0] + ";");
                builder.Append("Tries" + "-" + value[1] + ";");
                builder.Append("Type" + "-" + (value[2] ?? "DP") + ";");

                return builder.ToString();
            }

            // Four values give the full layout: {"100","default","unlimited","always"} becomes
            // "Kbs-100;WSize-default;Tries-unlimited;Retry-always;".
            if (value.Length == 4)
            {
                var builder = new StringBuilder();
                builder.Append("Kbs" + "-" + value[0] + ";");
                builder.Append("WSize" + "-" + value[1] + ";");
                builder.Append("Tries" + "-" + value[2] + ";");
                builder.Append("Retry" + "-" + value[3] + ";");

                return builder.ToString();
            }

            // Any other count, including zero, falls through to this marker string.
            return "OptionsError";
        }

        /// <summary>
        /// Produces the four-entry layout straight from a SnapMirror's properties. It skips the
        /// placeholder substitution the single-value converters apply, so a null property appears
        /// as nothing after its dash.
        /// </summary>
        public static string Convert(SnapMirror snapMirror)
        {
            if (snapMirror != null)
            {
                var builder = new StringBuilder();
                builder.Append("Kbs" + "-" + snapMirror.Throttle + ";");
                builder.Append("WSize" + "-" + snapMirror.WSize + ";");
                builder.Append("Tries" + "-" + snapMirror.Tries + ";");
                builder.Append("Retry" + "-" + snapMirror.Retry + ";");

                return builder.ToString();
            }

            return "OptionsError";
        }

        public object[] ConvertBack(object value,
                            System.Type[] targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            // One-way only: the summary string is never split back into the bound values.
            throw new System.NotSupportedException();
        }

    }

    /// <summary>
    /// Joins schedule fields with single spaces in the order minutes, hours, day of week, day of
    /// month, showing "-" for a missing field.
    /// </summary>
    public class ScheduleConverter : IMultiValueConverter
    {
        public object Convert(object[] value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            // Four bound values are joined directly and only null becomes "-":
            // {"30",null,"1","15"} gives "30 - 1 15".
            if (value.Length == 4)
            {
                return string.Format("{0} {1} {2} {3}",
                    value[0] ?? "-", value[1] ?? "-", value[2] ?? "-", value[3] ?? "-");
            }

            // A single value is expected to be a CronJob and yields five fields, adding the month.
            // Empty strings are replaced here too, so a job with Minute "0" and every other field
            // empty gives "0 - - - -".
            if (value.Length == 1)
            {
                var job = value[0] as CronJob;

                if (job != null)
                {
                    return string.Format("{0} {1} {2} {3} {4}",
                        string.IsNullOrEmpty(job.Minute) ? "-" : job.Minute,
                        string.IsNullOrEmpty(job.Hour) ? "-" : job.Hour,
                        string.IsNullOrEmpty(job.DayOfWeek) ? "-" : job.DayOfWeek,
                        string.IsNullOrEmpty(job.DayOfMonth) ? "-" : job.DayOfMonth,
                        string.IsNullOrEmpty(job.Month) ? "-" : job.Month);
                }

                // A single value that is not a CronJob still returns five placeholders, keeping
                // the five-field shape.
                return "- - - - -";
            }

            // Any other value count returns the four-field placeholder.
            return "- - - -";
        }

        /// <summary>
        /// Routes each field through its converter's string overload so null fields read "-". For
        /// example, SchedMinutes "30", SchedHours null, SchedDOW "1" and SchedDOM null give "30 - 1
        /// -".
        /// </summary>
        public static string Convert(SnapMirror snapMirror)
        {
            if (snapMirror == null)
            {
                return "- - - -";
            }

            return string.Format("{0} {1} {2} {3}", 
                MinutesConverter.Convert(snapMirror.SchedMinutes),
                HoursConverter.Convert(snapMirror.SchedHours),
                DaysOfWeekConverter.Convert(snapMirror.SchedDOW),
                DaysOfMonthConverter.Convert(snapMirror.SchedDOM));

        }

        public object[] ConvertBack(object value,
                            System.Type[] targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// Navigation entry shared by the SnapMirror and SnapVault pages; the constructor flag decides
    /// which editor ShowSnapMirrorSnapVaultDisplayView opens.
    /// </summary>
    public class SnapMirrorSnapVaultNavigationViewModel : BaseNavigationViewModel
    {
        private readonly ScenarioModel model;
        private readonly bool isSnapMirror;
        
        public SnapMirrorSnapVaultNavigationViewModel(IControlOverallNavigation parentViewModel, bool isSnapMirror) : base(parentViewModel)
        {
            // The scenario model is captured once here and handed to whichever editor is created
            // later.
            this.model = parentViewModel.ScenarioModel;
            this.isSnapMirror = isSnapMirror;
        }

        /// <summary>
        /// The page's own view is a blank welcome view; ShowSnapMirrorSnapVaultDisplayView is what
        /// switches to an editor.
        /// </summary>
        public override System.Windows.Controls.UserControl CreateView()
        {
            return new View.BlankWelcomeView();
        }

        public override void ShowHideNavigationView()
        {
            // Always sets the navigation page area to Collapsed; it never makes it visible again.
            MainViewModel.NavigationPageVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each call constructs a fresh editor view model over the same scenario model and main
        /// view model.
        /// </summary>
        public void ShowSnapMirrorSnapVaultDisplayView()
        {
            if (this.isSnapMirror)
            {
                SwitchToEditor(new SnapMirrorViewModel(this.model, this.MainViewModel), false);
            }
            else
            {
                SwitchToEditor(new SnapVaultViewModel(this.model, this.MainViewModel), false);
            }
        }
    }

    /// <summary>
    /// The binding parameter names which level of the endpoint to show: "Cluster", "VServer",
    /// "Controller", "Volume" or "Qtree". Any other parameter, a null parameter, or an endpoint
    /// that is neither a Volume nor a Qtree gives an empty string.
    /// </summary>
    public class SnapTerminatorNameConverter : IValueConverter
    {
        public object Convert(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            // A value that does not implement the interface throws on this cast; a parameter that
            // is not a string becomes null and so yields an empty string.
            return Convert((ITerminateSnapshotReplicationRelationship)value, parameter as string);
        }

        /// <summary>
        /// The Optional attribute lets C# callers omit the second argument, which then arrives as
        /// null and matches no case.
        /// </summary>
        public static string Convert(ITerminateSnapshotReplicationRelationship t, [System.Runtime.InteropServices.Optional] string to)
        {
            if (t is Volume)
            {
                return Convert(t as Volume, to);
            }
            else if (t is Qtree)
            {
                return Convert(t as Qtree, to);
            }

            return string.Empty;
        }

        /// <summary>
        /// Cluster and VServer names are reached only through the volume's VServer, so a volume
        /// without one reports an empty string for both. Controller goes through the aggregate
        /// instead, and "Qtree" is empty because a volume has no qtree name.
        /// </summary>
        public static string Convert(Volume v, string to)
        {
            switch (to)
            {
                case "Cluster":
                    if (v.VServer == null)
                    {
                        return string.Empty;
                    }
                    return v.VServer.Cluster.Name;
                case "VServer":
                    if (v.VServer == null)
                    {
                        return string.Empty;
                    }
                    return v.VServer.Name;
                case "Controller":
                    return v.Aggregate.Controller.Name;
                case "Volume":
                    return v.Name;
                case "Qtree":
                    return string.Empty;
                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Qtrees are resolved through their parent volume; the "Cluster" and "VServer" keys are
        /// not handled here and give an empty string.
        /// </summary>
        public static string Convert(Qtree q, string to)
        {
            switch (to)
            {
                case "Controller":
                    return q.Volume.Aggregate.Controller.Name;
                case "Volume":
                    return q.Volume.Name;
                case "Qtree":
                    return q.Name;
            }

            return string.Empty;
        }
        public object ConvertBack(object value,
                    System.Type targetType,
                    object parameter,
                    System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// Reads the property named by the binding parameter from the bound object by reflection, so
    /// one converter serves many properties. A leading "!" negates a boolean property, so
    /// "!IsEmpty" returns the opposite of IsEmpty.
    /// </summary>
    public class AdditionalPropertyConverter : IValueConverter
    {
        public object Convert(object value,
            System.Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            string parameterString = parameter as string;
            // If either the bound object or the parameter is null, the result is null rather than
            // a property value.
            if (parameter != null && value != null)
            {
                bool invert = false;
                if (parameterString.StartsWith("!"))
                {
                    invert = true;
                    parameterString = parameterString.Substring(1);
                }
                // GetType gives the runtime type, so properties declared only on a subclass are
                // found too.
                var objType = value.GetType();
                var pi = objType.GetProperty(parameterString);
                var propertyValue = pi.GetGetMethod().Invoke(value, new object[0]);
                if (!invert)
                    return propertyValue;
                // The inverted form requires a bool property, because the value is unboxed with a
                // direct cast.
                return !(bool)propertyValue;
            }

            return null;
        }

        public object ConvertBack(object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
