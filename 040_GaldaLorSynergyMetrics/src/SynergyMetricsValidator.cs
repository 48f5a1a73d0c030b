/*
 * Decides whether the app may keep running based on the saved metrics response and locally stored
 * timestamps. ValidateMetrics can post the metrics log first, but its result comes only from
 * CheckforValidResponse. That method loads the response file and checks that it matches the
 * logged-in user. The chain then rejects a revoked activation, and finally
 * CheckTimePeriodForDeactivatingAndShowMessage compares clocks to allow, warn or disable. The
 * "Authentication" settings section holds the state shared between runs: an encrypted
 * lastTimeStamp (Unix seconds), a plain userExpired flag and an encrypted lastLoginTimeDiff
 * (minutes). Failures are shown either in a blocking HTML window on its own thread or in a
 * MessageBox on the application dispatcher.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Web;
using System.Threading;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.View;

namespace GaldaLor.Synergy.Metrics
{
    /// <summary>
    /// Metric codes
    /// </summary>
    public enum MetricCode
    {
        /// <summary>
        /// Numeric codes passed as the event code to SynergyMetricsLog.Log; the gaps between groups
        /// keep related events in their own hundreds range.
        /// </summary>
        None = 0,
        SynergyStart = 1,
        SynergyExit = 2,
        PluginFormLoaded = 3,
        PluginFormClosed = 4,
        MetricsPostSucceeded = 5,
        MetricsPostFailed = 6,
        CustomPluginMetric = 7,
        UnhandledException = 8,
        NetworkStatus = 9,
        PluginUsed = 10,
        ReportGenerated = 11,
        SystemInfo = 12,

        SSOLoginSuccessful = 120,
        SSOLoginFailure = 121,

        SolutionCreated = 201,
        PluginDataSaved = 202,
        SolutionPostEAL = 203,
        SolutionImport = 204,
        SolutionExport = 205,
        MyPortfolioDirectorySizeReport = 206,

        MessageOfTheDayRead = 301,

        AsupParsed = 401,

        ScenarioCreated = 501,
        OpportunityCreated = 601,
        Feature_Usage_Zoning = 602,
        Feature_Usage_OSSV = 603,
        Feature_Usage_SnapVault_SnapShot = 604,

        NowEnvironmentDump = 9901,
        MismatchException = 9902
    }

    public enum MetricSubCode
    {
        None = 0
    }

    /// <summary>
    /// Other names that callers use for MetricCode values.
    /// </summary>
    public static class MetricsEventType
    {
        /// <summary>
        /// Same value as MetricCode.ScenarioCreated, 501.
        /// </summary>
        public const int ADDSCENARIO = (int)MetricCode.ScenarioCreated;
    }

    /// <summary>
    /// The older plug-in API's names for MetricCode and MetricSubCode values. Every event is logged
    /// alike and posted with the rest of the log.
    /// </summary>
    public static class SynergyMetricsEvent
    {
        public const int FORM_LOADED = (int)MetricCode.PluginFormLoaded;
        public const int FORM_CLOSED = (int)MetricCode.PluginFormClosed;
        /// <summary>
        /// Equal to MetricSubCode.None, which is 0.
        /// </summary>
        public const int EVENT_SEND_NOW = (int)MetricSubCode.None;
    }

    public class SynergyMetricsValidator
    {
        #region Public Properties and Member fields

        /// <summary>
        /// Lazily creates the single instance under objLock, so concurrent first calls still get
        /// the same object.
        /// </summary>
        public static SynergyMetricsValidator Instance
        {
            get
            {
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new SynergyMetricsValidator();
                    }
                    return instance;
                }
            }
        }

        private SynergyMetricsValidator() { }

        /// <summary>
        /// Each of these static properties only returns a resource string; no validation runs here.
        /// </summary>
        public static string GetValidationUnreachableWarningMessageText
        {
            get
            {
                return GaldaLor.Synergy.Metrics.Properties.Resource.MSG_VALIDATION_URL_UNREACHABLE;
            }
        }
        public static string GetEntitlementAccessRevokedWarningMessageText
        {
            get
            {
                return GaldaLor.Synergy.Metrics.Properties.Resource.MSG_ACCESS_REVOKED;
            }
        }
        public static string GetEntitlementAccessRevokedWarningTitleText
        {
            get
            {
                return GaldaLor.Synergy.Metrics.Properties.Resource.TITLE_ACCESS_REVOKED;
            }
        }
        #endregion Public Properties

        #region Validation Methods
        /// <summary>
        /// Whether or not the post succeeds, the return value comes from the saved response file.
        /// The post outcome only changes what is traced.
        /// </summary>
        public bool ValidateMetrics(bool postMetrics)
        {
            SynergyMetricsPost post = new SynergyMetricsPost();

            Trace("ValidateMetrics");

            // When postMetrics is false, rslt is true without posting, so the trace branch still
            // runs and reads post.Response.
            bool rslt = postMetrics ? post.PostData(SynergyMetricsLog.Instance) : true;
            if (rslt)
            {
                SynergyMetricsResponse resp = post.Response;
                if (resp != null)
                {
                    Trace(string.Format("ValidateMetrics {0}", resp.StatusCode));
                }
                else
                {
                    Trace("ValidateMetrics no response");
                }
            }
            return CheckforValidResponse();
        }
        #endregion Validation Methods

        #region Validation private methods
        /// <summary>
        /// A missing response file (null) or a login mismatch both count as invalid and lead to the
        /// failure dialog.
        /// </summary>
        private bool CheckforValidResponse()
        {
            bool finalValidStatus = false;
            SynergyMetricsResponse synergyMetricsResponse = SynergyMetricsResponse.CreateFromDefaultFile();
            if (synergyMetricsResponse != null)
            {
                // For an authenticated user, the saved response must belong to the same login,
                // compared case-insensitively with the invariant culture. For an unauthenticated
                // user, any saved response is accepted.
                if (SynergyUserCredentials.Instance.Credentials.Authenticated)
                {
                    if (StringComparer.InvariantCultureIgnoreCase.Compare(synergyMetricsResponse.LoginName, SynergyUserCredentials.Instance.UserInfo.Login) == 0)
                    {
                        finalValidStatus = true;
                    }
                }
                else
                {
                    finalValidStatus = true;
                }
            }
            return CheckResponseAndActivation(synergyMetricsResponse, finalValidStatus);
        }

        private bool CheckResponseAndActivation(SynergyMetricsResponse synergyMetricsResponse, bool validResponse)
        {
            bool finalValidStatus = false;
            if (validResponse)
            {
                // The environment dump from the response is URL-encoded and logged as
                // NowEnvironmentDump before the activation checks run, so it is recorded even if
                // activation then fails.
                SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", (int)MetricCode.NowEnvironmentDump, (int)MetricSubCode.None, HttpUtility.UrlEncode(synergyMetricsResponse.EnvDump));
                finalValidStatus = CheckSynergyActivationKey(synergyMetricsResponse);
            }
            else
            {
                finalValidStatus = false;
                Trace("Response Invalid");
                ShowEntitlementsFailure(GaldaLor.Synergy.Metrics.Properties.Resource.MSG_RESPONSE_INVALID,
                    GaldaLor.Synergy.Metrics.Properties.Resource.TITLE_RESPONSE_INVALID);
            }
            return finalValidStatus;
        }

        private bool CheckSynergyActivationKey(SynergyMetricsResponse synergyMetricsResponse)
        {
            bool finalValidStatus = false;
            // Exact, case-sensitive match on the status string. Any other status moves on to the
            // time checks.
            if (synergyMetricsResponse.StatusCode == "ERR_ACTIVATION_REVOKED")
            {
                finalValidStatus = false;
                Trace("Revoked");
                ShowEntitlementsFailure(GaldaLor.Synergy.Metrics.Properties.Resource.MSG_ACTIVATION_REVOKED,
                    GaldaLor.Synergy.Metrics.Properties.Resource.TITLE_ACTIVATION_REVOKED);
            }
            else
            {
                finalValidStatus = CheckTimePeriodForDeactivatingAndShowMessage(synergyMetricsResponse);
            }
            return finalValidStatus;
        }

        /// <summary>
        /// The branches are tested in order: stored expiry, clock rollback, client clock behind the
        /// server, then the age of the server timestamp at more than 14, 11 and 7 days. The first
        /// match decides the result, the dialog and whether timestamps are refreshed.
        /// </summary>
        private bool CheckTimePeriodForDeactivatingAndShowMessage(SynergyMetricsResponse synergyMetricsResponse)
        {
            bool finalValidStatus = false;
            string msgTitle = string.Empty;
            string msgText = string.Empty;

            MessageBoxImage image = MessageBoxImage.None;
            bool bSave = true;

            double lastLoginTimeDiff = GetLastLoginTimeDiff();
            DateTime clientNow = DateTime.UtcNow;
            DateTime serverNow = synergyMetricsResponse.TimeStamp;
            // A positive span means the server timestamp lies in the past. For example, a response
            // stamped 12 days ago gives 17280 minutes and TotalDays 12, which selects the harsh
            // warning.
            TimeSpan tsTimeToLead = clientNow - serverNow;
            double lastPostMins = tsTimeToLead.TotalMinutes;

            //get last timestamp
            SynergySettings settings = SynergySettings.Instance;
            int lastTimeStamp = 0;
            // If the key is missing, it is seeded with Int32.MaxValue and saved at once so that it
            // exists on later runs.
            if (settings.GetValue("Authentication", "lastTimeStamp", null) != null)
            {
                string dataValue = GaldaLor.Synergy.BootStrap.Crypto.Instance.DecryptIniValue(settings.GetValue("Authentication", "lastTimeStamp", null));
                if (dataValue != null)
                {
                    // If decryption returns null, lastTimeStamp stays 0, so the rollback
                    // comparison below cannot trigger. Int32.Parse throws on non-numeric decrypted
                    // text.
                    lastTimeStamp = Int32.Parse(dataValue);
                }
            }
            else
            {
                settings.SetValue("Authentication", "lastTimeStamp", Int32.MaxValue.ToString());
                settings.Save();
                lastTimeStamp = Int32.MaxValue;
            }

            bool userExpired = false;

            // get last userExpired value
            if (settings.GetValue("Authentication", "userExpired", null) != null)
            {
                // bool.Parse accepts only "true" or "false" (any case) and throws on other stored
                // text.
                userExpired = bool.Parse(settings.GetValue("Authentication", "userExpired", null));
            }
            else
            {
                settings.SetValue("Authentication", "userExpired", "false");
                settings.Save();
                userExpired = false;
            }

            // Current Unix seconds. This is compared with lastTimeStamp, which holds the time of
            // the last refresh.
            double currentTime = TimeUtil.GetUnixTime();
            // compare
            if (userExpired)
            {
                // Expired users are rejected. The saved username, password, save flag, session
                // cookie and response file are cleared, and lastTimeStamp is reset to the
                // encrypted Int32.MaxValue.
                finalValidStatus = false;

                msgTitle = GaldaLor.Synergy.Metrics.Properties.Resource.TITLE_LOGIN_EXPIRED;
                msgText = GaldaLor.Synergy.Metrics.Properties.Resource.MSG_LOGIN_EXPIRED;
                image = MessageBoxImage.Error;
                bSave = false;

                // clearing the stored credentials
                settings.SetValue("Authentication", "lastTimeStamp", GaldaLor.Synergy.BootStrap.Crypto.Instance.EncryptIniValue(Int32.MaxValue.ToString()));
                settings.SetValue("Authentication", "strPassword", string.Empty);
                settings.SetValue("Authentication", "strUsername", string.Empty);
                settings.SetValue("Authentication", "bSaveCredentials", "false");
                SynergyUserCredentials.Instance.UserInfo.SessionCookie = null;
                SynergyMetricsResponse.DeleteDefaultFile();
            }
            else if (currentTime < lastTimeStamp)
            {
                finalValidStatus = false;
                msgTitle = GaldaLor.Synergy.Metrics.Properties.Resource.TITLE_TIME_INCORRECT;
                msgText = FormatTimeMessage(clientNow, serverNow, currentTime, lastTimeStamp, lastPostMins, 1);
                image = MessageBoxImage.Error;
                bSave = false;

                // clearing the stored credentials
                settings.SetValue("Authentication", "lastTimeStamp", GaldaLor.Synergy.BootStrap.Crypto.Instance.EncryptIniValue(Int32.MaxValue.ToString()));
                settings.SetValue("Authentication", "strPassword", string.Empty);
                settings.SetValue("Authentication", "strUsername", string.Empty);
                settings.SetValue("Authentication", "bSaveCredentials", "false");
                SynergyUserCredentials.Instance.UserInfo.SessionCookie = null;
                SynergyMetricsResponse.DeleteDefaultFile();
            }
            else if (lastPostMins < -180)
            {
                // client clock is more than 3 hours behind the server time
                finalValidStatus = false;
                if (synergyMetricsResponse.SynergyResponseOkay)        // if we have a key
                {
                    msgTitle = GaldaLor.Synergy.Metrics.Properties.Resource.TITLE_TIME_INCORRECT;   // notify you can't login
                    msgText = FormatTimeMessage(clientNow, serverNow, currentTime, lastTimeStamp, lastPostMins, 2);
                }
                else                                 // else say no key
                {
                    msgTitle = GaldaLor.Synergy.Metrics.Properties.Resource.TITLE_RESPONSE_INVALID;
                    msgText = GaldaLor.Synergy.Metrics.Properties.Resource.MSG_RESPONSE_INVALID;
                }
                image = MessageBoxImage.Error;
                bSave = false;
            }
            else if (tsTimeToLead.TotalDays > 14)
            {
                // Past 14 days, userExpired is set, so the next validation takes the expired
                // branch. bSave stays true, so the block below writes lastLoginTimeDiff again and
                // refreshes lastTimeStamp.
                lastLoginTimeDiff = lastPostMins;
                settings.SetValue("Authentication", "lastLoginTimeDiff", GaldaLor.Synergy.BootStrap.Crypto.Instance.EncryptIniValue(lastLoginTimeDiff.ToString()));
                settings.SetValue("Authentication", "userExpired", "true");

                finalValidStatus = false;
                msgTitle = Properties.Resource.TITLE_SYNERGY_DISABLED;
                msgText = Properties.Resource.MSG_SYNERGY_DISABLED;
                // When the validation URL cannot be reached, the unreachable notice is put in
                // front of the disabled message; the boolean is what goes into the format string.
                bool httpCode = SynergyUserCredentials.Instance.IsSynergyValidationUrlReachable();
                if (!httpCode)
                {
                    Trace(string.Format("Unreachable HttpCode {0}", httpCode));
                    string emsgTitle = string.Format(GaldaLor.Synergy.Metrics.Properties.Resource.MSG_VALIDATION_URL_UNREACHABLE, httpCode);
                    msgText = string.Format("{0}\n{1}", emsgTitle, msgText);
                }
                image = MessageBoxImage.Error;
            }
            else if (tsTimeToLead.TotalDays > 11)
            {
                // Between 11 and 14 days, use still succeeds but shows the harsh warning.
                finalValidStatus = true;
                msgTitle = GaldaLor.Synergy.Metrics.Properties.Resource.TITLE_WARNING;
                msgText = GaldaLor.Synergy.Metrics.Properties.Resource.MSG_HARSH_WARNING;
                image = MessageBoxImage.Warning;
            }
            else if (tsTimeToLead.TotalDays > 7)
            {
                // Between 7 and 11 days, use succeeds with the mild warning. At 7 days or less
                // there is no dialog.
                finalValidStatus = true;
                msgTitle = GaldaLor.Synergy.Metrics.Properties.Resource.TITLE_WARNING;
                msgText = GaldaLor.Synergy.Metrics.Properties.Resource.MSG_MILD_WARNING;
                image = MessageBoxImage.Warning;
            }
            else
            {
                finalValidStatus = true;
            }

            // Refreshing lastTimeStamp to now is what gives the next run's rollback check its
            // reference point.
            if (bSave)
            {
                lastLoginTimeDiff = lastPostMins;
                settings.SetValue("Authentication", "lastLoginTimeDiff", GaldaLor.Synergy.BootStrap.Crypto.Instance.EncryptIniValue(lastLoginTimeDiff.ToString()));
                settings.SetValue("Authentication", "lastTimeStamp", GaldaLor.Synergy.BootStrap.Crypto.Instance.EncryptIniValue(TimeUtil.GetUnixTime().ToString()));
            }

            // The silent success case leaves both strings empty, so no dialog appears.
            if (!string.IsNullOrEmpty(msgTitle) && !string.IsNullOrEmpty(msgText))
            {
                // Invoke at Send priority runs the MessageBox synchronously on the UI thread,
                // owned by ParentWindow, so this method returns only after the user closes it.
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                {
                    MessageBox.Show(this.ParentWindow, msgText, msgTitle, MessageBoxButton.OK, image);
                }));
            }

            return finalValidStatus;
        }

        /// <summary>
        /// The reason is shown in parentheses after the text; the callers above pass 1 for a
        /// rollback and 2 for a client clock that is behind the server.
        /// </summary>
        public static string FormatTimeMessage(DateTime clientNow, DateTime serverNow, double currentTime, int lastTimeStamp, double lastPostMins, object reason = null)
        {
            string exMsg = string.Format("{0} ({1})\n{2}", GaldaLor.Synergy.Metrics.Properties.Resource.MSG_TIME_INCORRECT, reason, 
                FormatTimeDebugMessage(clientNow, serverNow, currentTime, lastTimeStamp, lastPostMins));

            return exMsg;
        }

        /// <summary>
        /// The text lists client local time with the standard zone name, client and server UTC, the
        /// current and last Unix stamps converted back to UTC, and the delta in minutes. (int)
        /// truncates currentTime.
        /// </summary>
        public static string FormatTimeDebugMessage(DateTime clientNow, DateTime serverNow, double currentTime, int lastTimeStamp, double lastPostMins)
        {
            string tzName = System.TimeZone.CurrentTimeZone.StandardName;

            string exMsg = string.Format("{0} @ {1}\nClientUTC:{2}\nServerUTC:{3}\nCurrenUTC:{4}\nLastTsUTC:{5}\nDelta:{6}",
                clientNow.ToLocalTime(), tzName, clientNow, serverNow,
                TimeUtil.ConvertFromUnixTime((int)currentTime).ToUniversalTime(),
                TimeUtil.ConvertFromUnixTime(lastTimeStamp).ToUniversalTime(), lastPostMins);

            return exMsg;
        }

        /// <summary>
        /// Same reachability prefix as in the disabled branch, then a blocking display.
        /// </summary>
        private void ShowEntitlementsFailure(string message, string title)
        {
            bool httpCode = SynergyUserCredentials.Instance.IsSynergyValidationUrlReachable();
            if (!httpCode)
            {
                Trace(string.Format("Entitlements Unreachable HttpCode {0}", httpCode));
                string emsgTitle = string.Format(GaldaLor.Synergy.Metrics.Properties.Resource.MSG_VALIDATION_URL_UNREACHABLE, httpCode);
                message = string.Format("{0}\n{1}", emsgTitle, message);
            }
            ShowMessage(message, title);
        }

        /// <summary>
        /// WPF windows need an STA thread with a running dispatcher. This thread runs its own
        /// dispatcher loop, and Join blocks the caller until the window closes.
        /// </summary>
        private void ShowMessage(string message, string title)
        {
            Thread thd = new Thread(new ThreadStart(() =>
            {
                HtmlMessageBoxView pwinMsg = new HtmlMessageBoxView(message,title);
                pwinMsg.Show();
                // Closing the window shuts down this thread's dispatcher, which ends
                // Dispatcher.Run and lets Join return. The handler is attached before the loop
                // starts, so no close can be missed.
                pwinMsg.Closed += (sender, e) => pwinMsg.Dispatcher.InvokeShutdown();
                System.Windows.Threading.Dispatcher.Run();
            }));

            thd.SetApartmentState(ApartmentState.STA);
            thd.IsBackground = true;
            thd.Start();
            thd.Join();
        }
        #endregion Validation private methods

        #region singleton variables
        private static SynergyMetricsValidator instance = null;
        private static object objLock = new object();
        #endregion singleton variables

        #region others
        /// <summary>
        /// Returns 0 after a live login. Otherwise it returns the decrypted, parsed stored value,
        /// falling back to 0 when the value is missing, fails to decrypt or fails to parse.
        /// </summary>
        public static double GetLastLoginTimeDiff()
        {
            if (SynergyUserCredentials.Instance.InstanceLoginWasLive)
            {
                return 0;
            }

            SynergySettings settings = SynergySettings.Instance;

            string encryptedValue = settings.GetValue("Authentication", "lastLoginTimeDiff", string.Empty);
            if (encryptedValue.Length > 0)
            {
                encryptedValue = GaldaLor.Synergy.BootStrap.Crypto.Instance.DecryptIniValue(encryptedValue);
                if (encryptedValue == null)
                {
                    // probably mangled or missing
                    encryptedValue = string.Empty;
                }
            }

            double lastLoginTimeDiff = 0;

            if (encryptedValue.Length > 0)
            {
                double.TryParse(encryptedValue, out lastLoginTimeDiff);
            }
            return lastLoginTimeDiff;
        }


        /// <summary>
        /// All traces go out at Info level under one fixed category name.
        /// </summary>
        private static void Trace(string data)
        {
            Common.Tracing.Instance.Trace(data, "GaldaLor.Synergy.Metrics.SynergyMetricValidator", Common.Tracing.TraceLevel.Info);
        }

        #endregion  others
        #region public properties
        /// <summary>
        /// Owner for the time-check MessageBox only; ShowMessage's window does not use it.
        /// </summary>
        public Window ParentWindow {get; set;}
        #endregion public properties
    }
}
