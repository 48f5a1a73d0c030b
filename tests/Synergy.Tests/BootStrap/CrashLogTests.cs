using System;
using System.Reflection;
using System.Resources;
using GaldaLor.Synergy.BootStrap;
using Xunit;

namespace GaldaLor.Synergy.Tests.BootStrap
{
    /// <summary>
    /// The crash log's text, MSG_LOG_EXCEPTION, filled with the eight values in the order that
    /// SupportUtil.HandleException passes them, the details from SupportUtil's own ExceptionToString.
    /// HandleException itself shows WPF's MessageBox and opens the ticket page, so it is not called.
    /// </summary>
    public class CrashLogTests
    {
        [Fact]
        public void LogHoldsEveryValueAndTheExceptionsTypeAndMessage()
        {
            string text = new ResourceManager("GaldaLor.Synergy.BootStrap.Properties.Resources", typeof(SupportUtil).Assembly).GetString("MSG_LOG_EXCEPTION");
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
        }
    }
}
