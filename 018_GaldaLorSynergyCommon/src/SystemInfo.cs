/*
 * Builds machine and user identity strings from WMI queries and the Windows environment, caching
 * each on one shared instance. ComputerId walks a fallback chain of WMI classes until one returns
 * a non-empty value. HardDriveId follows WMI association classes from the C: logical disk to its
 * partition, then to the physical disk, and reads that disk's model and serial. LicensingId and
 * ComputerIdForSSO combine those results with the login name and domain. Each WMI query catches
 * its own exceptions and passes them to HandleWmiException, which shows an error dialog and hands
 * a wrapped exception to SupportUtil; the query then returns whatever text it had gathered, often
 * an empty string.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Web;
using Microsoft.Win32;
using GaldaLor.Synergy.BootStrap;

namespace GaldaLor.Synergy.Common
{
	public class SystemInfo
	{
		/// <summary>
		/// Created lazily under objLock by Instance, so all callers share one set of cached ids.
		/// </summary>
		private static SystemInfo instance = null;
		private static object objLock = new object();

		/// <summary>
		/// Each cached id stays null until first read; an empty-string result is cached as well and
		/// is not retried.
		/// </summary>
		string computerId;
		string computerIdForSSO;
		string hardDriveId;
		string licensingId;
		string userId;

		private SystemInfo()
		{
		}

		public static SystemInfo Instance
		{
			get
			{
				lock (objLock)
				{
					if (instance == null)
					{
						instance = new SystemInfo();
					}
				}

				return instance;
			}
		}

		public string ComputerId
		{
			get
			{
				lock (objLock)
				{
					// Each fallback is queried only when the one before gave an empty string; if
					// all five are empty the property holds and returns an empty string.
					if (computerId == null)
					{
						computerId = GetObjectItemValue("Win32_BIOS", "SerialNumber", true);
						if (computerId.Length <= 0)
						{
							computerId = GetObjectItemValue("Win32_BaseBoard", "SerialNumber", true);
							if (computerId.Length <= 0)
							{
								computerId = GetObjectItemValue("Win32_Processor", "ProcessorId", true);
								if (computerId.Length <= 0)
								{
									computerId = GetObjectItemValue("Win32_BaseBoard", "Product", true);
									if (computerId.Length <= 0)
									{
										computerId = GetObjectItemValue("Win32_Processor", "Name", true);
									}
								}
							}
						}
					}
				}

				return computerId;
			}
		}

		public string HardDriveId
		{
			get
			{
				// Computed on first read; the value is "model+++serial", or empty when the disk
				// behind C: can't be found.
				if (hardDriveId == null)
				{
					hardDriveId = GetHardDriveId();
				}

				return hardDriveId;
			}
		}

		public string UserId
		{
			get
			{
				if (userId == null)
				{
					userId = string.Format("{0}\\{1}", this.WindowsLoginDomain, this.WindowsLoginId);
				}

				return userId;
			}
		}

		public string WindowsLoginId
		{
			get { return System.Environment.UserName; }
		}

		public string WindowsLoginDomain
		{
			get { return System.Environment.UserDomainName; }
		}

		public string LicensingId
		{
			get
			{
				if (licensingId == null)
				{
					licensingId = string.Format("{0}\\{1}\\{2}", ComputerId, HardDriveId, UserId).ToLower();
				}

				return licensingId;
			}
		}

		public string ComputerIdForSSO
		{
			get
			{
				if (computerIdForSSO == null)
				{
					// The format string has four slots, so the output is
					// computer,drive,login,domain and the fifth array entry does not appear.
					string[] args = new string[] { ComputerId , HardDriveId , WindowsLoginId , WindowsLoginDomain , WindowsLoginId  };
					computerIdForSSO = string.Format("{0},{1},{2},{3}", args );
				}

				return computerIdForSSO;
			}
		}

		/// <summary>
		/// Runs the WQL query "select item from key" and joins every non-empty property value found
		/// with "+++". With appendAll false, the break leaves only the property loop, so each
		/// returned object still adds its first non-empty value; two processors with ids P1 and P2
		/// give "P1+++P2". On an exception, HandleWmiException runs and the text gathered so far is
		/// returned.
		/// </summary>
		public string GetObjectItemValue(string key, string item, bool appendAll)
		{
			string result = string.Empty;

			try
			{
				string selectString = string.Format("select {0} from {1}", item, key);
				ManagementObjectSearcher searcher = new ManagementObjectSearcher(selectString);
				ManagementObjectCollection searcherItems = searcher.Get();

				if (searcherItems != null)
				{
					foreach (ManagementObject managementObject in searcherItems)
					{
						foreach (PropertyData propData in managementObject.Properties)
						{
							string propValue = GetPropertyValue(propData);

							if (propValue.Length > 0)
							{
								if (result.Length > 0)
								{
									result += "+++";
								}

								result += propValue;

								if (appendAll == false)
								{
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				HandleWmiException(ex);
			}

			return result;
		}

		private void HandleWmiException(Exception ex)
		{
			// {0} is filled with a space for the exception message and with a line break for the
			// dialog, so the same text is one line in the exception and separate paragraphs on
			// screen.
			string msgFormat = "A problem occurred while obtaining information about your computer.  This information is necessary to validate your GaldaLor Synergy entitlements.{0}{0}Please contact Technical Support for instructions on how to enable WMI (Windows Management Instrumentation).{0}{0}GaldaLor Synergy will now exit.";
			ApplicationException outException = new ApplicationException(string.Format(msgFormat, " "), ex);
			System.Windows.MessageBox.Show(string.Format(msgFormat, Environment.NewLine), "Could not obtain system information", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
			SupportUtil.Instance.HandleException(outException, true, false, true);
		}

		private string GetHardDriveId()
		{
			string result = string.Empty;

			try
			{
				// Get C drive's disk partition ID
				string partitionId = GetPartitionDeviceId("C:");
				// An empty partition id ends the lookup and leaves the result empty.
				if (partitionId.Length > 0)
				{
					// Get volume's physical disk drive ID
					string driveId = GetPhysicalDriveId(partitionId);
					// The antecedent reference escapes backslashes by doubling them, while
					// Win32_DiskDrive lists DeviceID with single backslashes, so the id is matched
					// both as extracted and with each doubled backslash collapsed.
					string driveIdFixed = FixBackSlashes(driveId);

					if (driveId.Length > 0)
					{
						// Get the disk drive model
						string selectString = "select * from Win32_DiskDrive";
						ManagementObjectSearcher searcher = new ManagementObjectSearcher(selectString);
						ManagementObjectCollection searcherItems = searcher.Get();

						if (searcherItems != null)
						{
							foreach (ManagementObject managementObject in searcherItems)
							{
								string deviceId = GetPropertyValue(managementObject.Properties, "DeviceID");
								if (deviceId == driveId || deviceId == driveIdFixed)
								{
									string model = GetPropertyValue(managementObject.Properties, "Model");
									string serial = GetPropertyValue(managementObject.Properties, "SerialNumber");
									// When a drive reports no serial, TotalSectors is used in its
									// place.
									if (serial.Length <= 0)
									{
										serial = GetPropertyValue(managementObject.Properties, "TotalSectors");
									}

									// Only the first disk whose DeviceID matches is used.
									result = string.Format("{0}+++{1}", model, serial);

									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				HandleWmiException(ex);
			}

			return result;
		}

		private string GetPartitionDeviceId(string diskId)
		{
			string antPrefix = "Win32_DiskPartition.DeviceID=\"";
			string depName = string.Format("Win32_LogicalDisk.DeviceID=\"{0}\"", diskId);

			return GetDeviceTreeParentId("Win32_LogicalDiskToPartition", antPrefix, depName);
		}

		private string GetPhysicalDriveId(string partitionId)
		{
			string antPrefix = "Win32_DiskDrive.DeviceID=\"";
			string depName = string.Format("Win32_DiskPartition.DeviceID=\"{0}\"", partitionId);

			return GetDeviceTreeParentId("Win32_DiskDriveToDiskPartition", antPrefix, depName);
		}

		/// <summary>
		/// Scans every instance of an association class for the one whose Dependent reference ends
		/// with depCheck, and returns the key value that follows antCheck in its Antecedent
		/// reference. For an Antecedent ending in Win32_DiskPartition.DeviceID="Disk #0, Partition
		/// 1", the text after the prefix, minus the closing quote, is Disk #0, Partition 1. The
		/// first match wins, and no match gives an empty string.
		/// </summary>
		private string GetDeviceTreeParentId(string key, string antCheck, string depCheck)
		{
			string result = string.Empty;

			try
			{
				string selectString = string.Format("select * from {0}", key);
				ManagementObjectSearcher searcher = new ManagementObjectSearcher(selectString);
				ManagementObjectCollection searcherItems = searcher.Get();

				if (searcherItems != null)
				{
					foreach (ManagementObject managementObject in searcherItems)
					{
						string depValue = GetPropertyValue(managementObject.Properties, "Dependent");

						if (depValue.EndsWith(depCheck))
						{
							string antValue = GetPropertyValue(managementObject.Properties, "Antecedent");
							int antIndex = antValue.IndexOf(antCheck);

							// The test is > 0, so the prefix must come after other text, such as
							// the namespace at the start of a full reference path; a reference
							// that begins with the prefix is skipped.
							if (antIndex > 0)
							{
								antIndex += antCheck.Length;
								// The -1 drops the closing quote at the end of the reference.
								int antLen = antValue.Length - antIndex - 1;
								result = antValue.Substring(antIndex, antLen);

								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				HandleWmiException(ex);
			}

			return result;
		}

		/// <summary>
		/// Turns one WMI property into trimmed text. A null property or a null value gives an empty
		/// string, and string[] and ushort[] values also give an empty string, so multi-valued
		/// properties never reach the result.
		/// </summary>
		private string GetPropertyValue(PropertyData propertyData)
		{
			string value = string.Empty;

			if (propertyData != null && propertyData.Value != null)
			{
				if (propertyData.Value is string[])
				{
					string[] svalues = (string[])propertyData.Value;
				}
				else if (propertyData.Value is ushort[])
				{
					ushort[] svalues = (ushort[])propertyData.Value;
				}
				else
				{
					value = propertyData.Value.ToString().Trim();
				}
			}

			return value;
		}

		private string GetPropertyValue(PropertyDataCollection propertyCollection, string itemName)
		{
			string value = string.Empty;

			if (propertyCollection != null)
			{
				PropertyData propertyData = null;

				// The indexer throws for a name the object lacks; that case falls through to the
				// empty-string result.
				try
				{
					propertyData = propertyCollection[itemName];
				}
				catch
				{
					propertyData = null;
				}

				value = GetPropertyValue(propertyData);
			}

			return value;
		}

		/// <summary>
		/// Collapses each pair of backslashes into one by deleting the second of the pair, then
		/// resumes searching just past the kept one; four backslashes, a dot and two backslashes
		/// before PHYSICALDRIVE0 become two, a dot and one.
		/// </summary>
		private string FixBackSlashes(string source)
		{
			for (int bsi = source.IndexOf(@"\\"); bsi >= 0; bsi = source.IndexOf(@"\\", bsi + 1))
			{
				source = source.Substring(0, bsi) + source.Substring(bsi + 1);
			}

			return source;
		}
	}
}
