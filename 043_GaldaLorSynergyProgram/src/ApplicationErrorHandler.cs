/*
 * Handles exceptions that reach the WPF dispatcher unhandled. ProcessUnhandledException first
 * writes a metric record describing the exception, then passes the exception to SupportUtil, and
 * finally marks it handled. The class is exported through MEF as the IHandleApplicationErrors
 * implementation.
 */
using System;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Windows.Threading;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Metrics;

namespace GaldaLor.Synergy.Program
{
    [Export(typeof(IHandleApplicationErrors))]
    public class ApplicationErrorHandler : IHandleApplicationErrors
    {
        public void ProcessUnhandledException(object sender,
            DispatcherUnhandledExceptionEventArgs e)
        {
            LogExceptionToMetrics(e.Exception);
            SupportUtil.Instance.HandleException(e.Exception, false, true, false);
            // Setting Handled stops WPF from treating the exception as fatal, so the application
            // keeps running after this handler returns.
            e.Handled = true;
        }

        private void LogExceptionToMetrics(Exception e)
        {
            try
            {
                // Each link of the chain to the assembly is checked because TargetSite can be
                // null, for example when the throwing method cannot be resolved. If any link is
                // null, no metric is written.
                if (e != null && e.TargetSite != null && e.TargetSite.Module != null && e.TargetSite.Module.Assembly != null)
                {
                    string assemblyName = e.TargetSite.Module.Assembly.FullName;
                    // Message and stack trace are URL-encoded so that any tabs or line breaks
                    // inside them cannot be confused with the tab separators of the record.
                    string errorMessage = System.Web.HttpUtility.UrlEncode(e.Message);
                    string errorStackTrace = System.Web.HttpUtility.UrlEncode(SupportUtil.Instance.EnhancedStackTrace(e));
                    // Produces assembly name, message and stack trace joined by tabs. For example,
                    // a message "bad value" becomes the middle field "bad+value".
                    string metricData = String.Format("{1}{0}{2}{0}{3}",
                                                      '\t', assemblyName,
                                                      errorMessage, errorStackTrace);
                    SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp",
                                                   8,
                                                   0, metricData);
                }
            }
            catch
            {
                // if anything happens we just hide the error. if the metric DB is unreachable, this method will throw an exception and perpetuate a bad loop
            }
        }
    }
}
