using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Microsoft.VisualBasic.Devices;
using GaldaLor.Synergy.Common;

namespace GaldaLor.Synergy.Metrics
{
    public class SystemInfoMetric
    {
        private const string VMwareHardwareName = "VMware";

        /// <summary>
        /// Builds and logs System Info data, should be sent upon startup.
        /// </summary>
        /// <param name="pluginId"></param>
        /// <returns></returns>
        public static bool Log(string pluginId = "com.galdalor.pelnevan.synergy.SynergyApp")
        {
            var data = BuildSystemInfoData();

           return SynergyMetricsLog.Instance.Log(pluginId, 12, 0, data);
        }

        /// <summary>
        /// Builds a strings of system info data in the format expected by web app
        /// OSVersion; PROCESSOR_ARCHITECTURE; VMware Detected; Win Domain; Screen Width; Screen Height; Total Physical Memory
        /// </summary>
        /// <returns>Formatted string of system info data</returns>
        private static string BuildSystemInfoData()
        {
            ComputerInfo systemInfo = new ComputerInfo();
            var screenResolution = System.Windows.Forms.Screen.AllScreens[0].WorkingArea;
            var osVersion = systemInfo.OSVersion;
            var processorArchitecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            var vmwareDetected = GetVmwareDetected();
            var winDomain = GetWindowsDomain();
            var screenWidth = screenResolution.Width;
            var screenHeight = screenResolution.Height;
            var memory = systemInfo.TotalPhysicalMemory;

            string retVal = string.Format("{0};{1};{2};{3};{4};{5};{6}", osVersion, processorArchitecture, vmwareDetected, winDomain, screenWidth, screenHeight, memory);
            return retVal;
        }

        /// <summary>
        /// Builds the GetVmwareDetected value.
        /// - for each drive that contains VMwareHardwareName (VMwareHardwareName = "VMware";), OR
        /// - the following values contain VMwareHardwareName:
        ///     - PointingDevice
        ///     - VideoController
        ///     - DisplayConfiguration
        /// </summary>
        /// <returns></returns>
        private static object GetVmwareDetected()
        {
            var drives = DriveInfo.GetDrives();
            var sysInfo = SystemInfo.Instance;

            string pointingDevice = sysInfo.GetObjectItemValue("Win32_PointingDevice", "Name", true);
            string videoController = sysInfo.GetObjectItemValue("Win32_VideoController", "Name", true);
            string displayConfig = sysInfo.GetObjectItemValue("Win32_DisplayConfiguration", "DeviceName", true);

            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            return drives.Where(drive => drive.Name.Contains(VMwareHardwareName)).Any()
                    || (!string.IsNullOrEmpty(pointingDevice) && pointingDevice.Contains(VMwareHardwareName))
                    || (!string.IsNullOrEmpty(videoController) && videoController.Contains(VMwareHardwareName))
                    || (!string.IsNullOrEmpty(displayConfig) && displayConfig.Contains(VMwareHardwareName));
        }

        /// <summary>
        /// Builds the Windows domain data.
        /// - retrieves Workgroup info
        /// - if that data is empty, retrieves Domain info
        /// </summary>
        /// <returns></returns>
        private static object GetWindowsDomain()
        {
            string winWkGrp = SystemInfo.Instance.GetObjectItemValue("Win32_ComputerSystem", "Workgroup", true);
            string winDomain = SystemInfo.Instance.GetObjectItemValue("Win32_ComputerSystem", "Domain", true);

            if(!string.IsNullOrEmpty(winWkGrp))
            {
                return winWkGrp;
            }

            return winDomain;
        }
    }
}
