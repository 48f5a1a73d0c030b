/*
 * Wraps one LicenseOption for a checkbox list: it passes the identifier and description through
 * and tracks checked and enabled state, which raise change notifications.
 */
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.Util;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
	public class LicenseOptionViewModel : PropertyNotifier
	{
		private bool isChecked;
		/// <summary>
		/// Options start enabled and unchecked.
		/// </summary>
		private bool isEnabled = true;
		private LicenseOption licenseOption;

		public LicenseOptionViewModel(LicenseOption licenseOption)
		{
			this.licenseOption = licenseOption;
		}

		public LicenseOption LicenseOption { get { return licenseOption; } }
		public string Identifier { get { return licenseOption.LicenseIdentifier; } }
		public string Description { get { return licenseOption.LicenseDescription; } }

		public bool IsEnabled
		{
			get { return isEnabled; }
			set { SetProperty(ref isEnabled, value, "IsEnabled"); }
		}

		public bool IsChecked
		{
			get { return isChecked; }
			set { SetProperty(ref isChecked, value, "IsChecked"); }
		}
	}
}
