using System;
using System.Reflection;
using System.Resources;
using GaldaLor.Synergy.BootStrap;
using Xunit;

namespace GaldaLor.Synergy.Tests.BootStrap
{
    /// <summary>
    /// The crash log's text, MSG_LOG_EXCEPTION, filled with the eight values in the order that
    /// SupportUtil.HandleException passes them, the details from SupportUtil's own ExceptionToString,
    /// and the non-fatal box's text, MSG_NONFATAL_EXCEPTION, filled as HandleException fills it.
    /// HandleException itself shows WPF's MessageBox and opens the ticket page, so it is not called.
    /// </summary>
    public class CrashLogTests
    {
        [Fact]
        public void LogHoldsEveryValueAndTheBoxNamesTheLog()
        {
            var resources = new ResourceManager("GaldaLor.Synergy.BootStrap.Properties.Resources", typeof(SupportUtil).Assembly);
            string text = resources.GetString("MSG_LOG_EXCEPTION");
            Exception exception = new InvalidOperationException("The disk is full.");
            string details = (string)typeof(SupportUtil).GetMethod("ExceptionToString", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(SupportUtil.Instance, new object[] { exception });
            object[] args = { Environment.NewLine, "Friday, 18 December 2026", "13:46:22", "jdoe__ScreenShot.jpg", "jdoe__DebugLog.txt",
                exception.GetType().FullName, details, "Machine Name:          lab01" };

            string log = string.Format(text, args);

            for (int i = 1; i < args.Length; i++)
            {
                Assert.Contains((string)args[i], log);
            }
            Assert.Contains("System.InvalidOperationException", log);
            Assert.Contains("The disk is full.", log);

            // The box of a non-fatal exception tells where it was logged (new line, screenshot, log).
            string box = string.Format(resources.GetString("MSG_NONFATAL_EXCEPTION"), Environment.NewLine, args[3], args[4]);
            Assert.Contains("logged in jdoe__DebugLog.txt.", box);
        }
    }
}
