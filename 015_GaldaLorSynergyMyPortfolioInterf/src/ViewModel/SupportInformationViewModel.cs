/*
 * Collects machine, runtime, user and environment details for a support dialog and turns them into
 * read-only display strings. All values are computed once, in the constructor. The rest of the
 * class works from those stored strings: one command copies them to the clipboard as labelled
 * text, and the others open support web pages or start an entitlement-request email. Nothing is
 * refreshed after construction, so the dialog shows a snapshot taken when the view model was
 * created.
 */
#region Using Directives

using Microsoft.VisualBasic.Devices;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
using System;
using System.Windows.Forms;
using System.Text;

#endregion

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using Resources = GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources;

    /// <summary>
    /// Portfolio Support Information Dialog MVVM
    /// </summary>
    public class SupportInformationViewModel
    {
	    #region Constructor

        /// <summary>
        /// Steps run in this order: local hardware and OS figures first, then the metrics
        /// environment dump, then user credential data, and finally command wiring.
        /// </summary>
        public SupportInformationViewModel()
        {
            var computerInfo = new ComputerInfo();
            // Only the first entry in AllScreens is measured, and WorkingArea leaves out the
            // taskbar, so the figure can be smaller than the monitor's full resolution.
            var screenResolution = Screen.AllScreens[0].WorkingArea;
            // The drive letter is taken from the system directory, for example "C:" from
            // "C:\Windows\system32", and matched against drive names such as "C:\".
            var systemDriveInfo = DriveInfo.GetDrives().Where(drive => drive.Name.Contains(Environment.SystemDirectory.Substring(0, 2))).FirstOrDefault();
            

            // Bytes are integer-divided by 1024 to get KB, then divided by 1024d to get a
            // fractional MB value, which is rounded up. For example, 1,500,000 bytes becomes 1464
            // KB, then 1.43 MB, then 2.
            var physicalMemory = GetNearestLongNumber((computerInfo.TotalPhysicalMemory / 1024) / 1024d);
            var availablePhysicalMemory = GetNearestLongNumber((computerInfo.AvailablePhysicalMemory / 1024) / 1024d);

            var totalVirtualMemory = GetNearestLongNumber((computerInfo.TotalVirtualMemory / 1024) / 1024d);
            var availableVirtualMemory = GetNearestLongNumber((computerInfo.AvailableVirtualMemory / 1024) / 1024d);

            // Disk sizes use decimal units, unlike the 1024-based memory figures. For example,
            // 500,107,862,016 bytes becomes 500,107,862, then 500,107, then 500.107, which rounds
            // up to 501 GB.
            var driveTotalSize = GetNearestLongNumber(systemDriveInfo.TotalSize / 1000 / 1000 / 1000d);
            var driveTotalFreeSpace = GetNearestLongNumber(systemDriveInfo.TotalFreeSpace / 1000 / 1000 / 1000d);

            this.SynergyVersion = AssemblyUtil.Instance.GetSynergyVersion().ToString();
            this.SynergyFrameworkVersion = AssemblyUtil.Instance.GetSynergyFrameworkVersion().ToString();
            // The processor architecture comes from an environment variable and is shown in
            // parentheses after the OS name.
            this.OperatingSystem = string.Format("{0}  ({1})", computerInfo.OSFullName, Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE"));
            this.DotNetRuntimeVersion = Environment.Version.ToString();
            this.OSLanguage = computerInfo.InstalledUICulture.DisplayName;
            this.ScreenResolution = string.Format("{0} x {1}", screenResolution.Width, screenResolution.Height);
            // N0 adds group separators and drops decimals; the total comes first, then the
            // available amount.
            this.PhysicalMemory = string.Format("{0:N0} MB / {1:N0} MB", physicalMemory, availablePhysicalMemory);
            this.VirtualMemory = string.Format("{0:N0} MB / {1:N0} MB", totalVirtualMemory, availableVirtualMemory);
            this.DiskSpace = string.Format("{0:N0} GB / {1:N0} GB", driveTotalSize, driveTotalFreeSpace);

            var metricsResponse = SynergyMetricsResponse.CreateFromDefaultFile();
            var envData = string.Empty;
            // When no metrics response is loaded, envData stays empty and only the user section
            // below is filled in.
            if (metricsResponse != null)
            {
                // Each '&' in the dump becomes a line break, so the dump shows one entry per line.
                envData = metricsResponse.EnvDump.Replace("&", Environment.NewLine);
            }

            // The "[User Instance]" section is always added, so EnvironmentData is never empty,
            // even without metrics.
            envData = string.Format("{0}[User Instance]{1}{2}", envData, Environment.NewLine, SynergyUserCredentials.Instance.UserContentDump);
            this.LoginName = SynergyUserCredentials.Instance.UserInfo.Login;
            this.ContextDetected = SynergyUserCredentials.Instance.UserContextString;
            // The validation-site status is read once here and kept as text; reopening the dialog
            // is the only way to see a new value.
            this.Ping = SynergyUserCredentials.Instance.DetermineSynergyValidationSiteStatus().ToString();
            this.Entitlements = SynergyUserCredentials.Instance.Entitlements.GetEntitlementsString();
            this.EnvironmentData = envData;
            this.CopyAllInfotoClipboardCommand = new ComposableCommand(CopyAllInfotoClipboard);
            this.SynergyOnlineSupportAccessCommand = new ComposableCommand(SynergyOnlineSupportAccess);
            this.GaldaLorSynergyOnlineSupportCommand = new ComposableCommand(GaldaLorSynergyOnlineSupport);
            this.FAQCommand = new ComposableCommand(FAQ);
            this.RequestAdditionalEntitlementsCommand = new ComposableCommand(RequestAdditionalEntitlements);

        }
        #endregion Constructor

        #region Private Method

        /// <summary>
        /// Math.Ceiling rounds any fraction up, so 0.1 becomes 1 and 7.0 stays 7, before the cast
        /// to long.
        /// </summary>
        private long GetNearestLongNumber (double value)
        {
            return (long)Math.Ceiling(value);
        }
        #endregion Private Method

        #region Command
        /// <summary>
        /// Builds a "System Information" block and a "User Information" block from the stored
        /// properties, then replaces the clipboard contents with the result.
        /// </summary>
        private void CopyAllInfotoClipboard()
        {

            StringBuilder dataToCopy = new StringBuilder();
            dataToCopy.AppendLine("System Information");  
            AppendSupportData("Synergy Version", this.SynergyVersion, dataToCopy);
            AppendSupportData("Synergy Framework Version:", this.SynergyFrameworkVersion, dataToCopy);
            AppendSupportData("Operating System:", this.OperatingSystem, dataToCopy);
            AppendSupportData(".NET Runtime Version:", this.DotNetRuntimeVersion, dataToCopy);
            AppendSupportData("OS Language:", this.OSLanguage, dataToCopy);
            AppendSupportData("Screen Resolution:", this.ScreenResolution, dataToCopy);
            AppendSupportData("Physical Memory (Total / Free):", this.PhysicalMemory, dataToCopy);
            AppendSupportData("Virtual Memory (Total / Free):", this.VirtualMemory, dataToCopy);
            AppendSupportData("Disk Space (Total / Free):", this.DiskSpace, dataToCopy);
            // This blank line separates the two blocks in the copied text.
            dataToCopy.AppendLine();
            dataToCopy.AppendLine("User Information");  
            AppendSupportData("Login Name:", this.LoginName, dataToCopy);
            AppendSupportData("Context Detected:", this.ContextDetected, dataToCopy);
            AppendSupportData("Entitlements:", this.Entitlements, dataToCopy);
            AppendSupportData("Environment Data:", this.EnvironmentData, dataToCopy);


            Clipboard.SetText(dataToCopy.ToString());
        }

        /// <summary>
        /// Each entry is the heading, two spaces, the value and a newline; a null value prints as
        /// nothing after the heading.
        /// </summary>
        private void AppendSupportData(string heading, string value, StringBuilder dataToCopy)
        {
            dataToCopy.AppendFormat("{0}  {1}{2}", heading, value,Environment.NewLine);
        }

        private void SynergyOnlineSupportAccess()
        {
            // Process.Start on a URL string hands it to the shell, which opens it in the default
            // browser.
            Process.Start(Resources.SynergyHowToGetSupportWidgetURL);
        }

        private void GaldaLorSynergyOnlineSupport()
        {
            Process.Start(Resources.SynergySupportURL);
        }

        private void FAQ()
        {
            Process.Start(Resources.FAQURL);
        }

        private void RequestAdditionalEntitlements()
        {
            MailSender mailSender = new MailSender();
            // The request goes to the configured support address with a fixed subject and an empty
            // body.
            mailSender.SafeSendEmail(Resources.SynergySupportEmailAddress, "Synergy Entitlement Request", string.Empty);
        }
        #endregion Command
        #region Data Binding Properties

        public string SynergyVersion { get; private set; }

        public string SynergyFrameworkVersion { get; private set; }

        public string OperatingSystem { get; private set; }

        public string DotNetRuntimeVersion { get; private set; }

        public string OSLanguage { get; private set; }

        public string ScreenResolution { get; private set; }

        public string PhysicalMemory { get; private set; }

        public string VirtualMemory { get; private set; }

        public string DiskSpace { get; private set; }

        public string LoginName { get; private set; }

        public string ContextDetected { get; private set; }

        public string Ping { get; private set; }

        public string Entitlements { get; private set; }

        public string EnvironmentData { get; private set; }

        public ComposableCommand CopyAllInfotoClipboardCommand { get; set; }

        public ComposableCommand SynergyOnlineSupportAccessCommand { get; set; }

        public ComposableCommand GaldaLorSynergyOnlineSupportCommand { get; set; }

        public ComposableCommand FAQCommand { get; set; }

        public ComposableCommand RequestAdditionalEntitlementsCommand { get; set; }
		#endregion Data Binding Properties
    }
}
