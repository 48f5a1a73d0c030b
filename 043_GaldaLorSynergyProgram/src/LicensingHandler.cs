/*
 * A lazily created singleton that passes the current authentication state and a parent window to
 * the metrics validator and returns the validator's verdict. The splash window sets ParentWindow
 * before calling PostMetricsAndCheckActivation, so the validator receives that window as its
 * ParentWindow.
 */
using System.Windows;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Metrics;

namespace GaldaLor.Synergy.Program
{
    public class LicensingHandler
    {
        private static object objLock = new object();
        private static LicensingHandler instance = null;

        public static LicensingHandler Instance
        {
            get
            {
                // Every read takes the lock, so the instance is created exactly once even if
                // Instance is first read from several threads at the same time.
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new LicensingHandler();
                    }

                    return instance;
                }
            }
        }

        public Window ParentWindow { get; set; }

        private LicensingHandler() { }
        /// <summary>
        /// A false result makes the splash window's background work stop the launch at this point.
        /// </summary>
        public bool PostMetricsAndCheckActivation()
        {
            var UserHasValidCredentials = SynergyUserCredentials.Instance.Credentials.Authenticated;
            var validator = SynergyMetricsValidator.Instance;
            validator.ParentWindow = ParentWindow;
            return validator.ValidateMetrics(UserHasValidCredentials);
        }
    }
}
