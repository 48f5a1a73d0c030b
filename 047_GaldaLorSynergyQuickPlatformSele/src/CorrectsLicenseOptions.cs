/*
 * Keeps the license options' enabled and checked states consistent with the chosen operating
 * system and the SAN/NAS capacity split. BindEvents stores four collaborators and subscribes to
 * the capacity provider and the disk/OS provider. Both routes end in one pass over every license
 * option. With no operating system chosen, each option is disabled. Otherwise NAS protocols are
 * switched off at a 100 percent SAN split and SAN protocols at 0 percent, and all other options
 * are enabled.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.Util;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
    public class CorrectsLicenseOptions : PropertyNotifier
    {
        private IExposeTheBasicCapacityRequirement basicCapacityProvider;
        private SelectLicensesViewModel licensesViewModel;
        private SelectOptionsViewModel optionsViewModel;
        private IExposeTheDiskShelfAndOperatingSystemSelections diskEtcProvider;

        #region Binding methods
        public void BindEvents(IExposeTheBasicCapacityRequirement basicCapacityProvider, SelectLicensesViewModel licensesViewModel, IExposeTheDiskShelfAndOperatingSystemSelections diskEtcProvider, SelectOptionsViewModel optionsViewModel)
        {
            this.basicCapacityProvider = basicCapacityProvider;
            this.licensesViewModel = licensesViewModel;
            this.diskEtcProvider = diskEtcProvider;
            this.optionsViewModel = optionsViewModel;

            this.basicCapacityProvider.PropertyChanged += BasicCapacityPropertyChanged;
            this.diskEtcProvider.PropertyChanged += DiskEtcProviderPropertyChanged;

            // At 0 or 100 percent the starting split already forces one protocol family off, so
            // the pass runs now instead of waiting for a change. The null event argument is
            // harmless because BasicCapacityPropertyChanged never reads it.
            if (this.basicCapacityProvider.SANPercent == 100 || this.basicCapacityProvider.SANPercent == 0)
            {
                BasicCapacityPropertyChanged(this, null);
            }
        }

        /// <summary>
        /// Reacts to any capacity property, unlike the disk handler, which filters to "Selections".
        /// </summary>
        private void BasicCapacityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateLicenseCheckedAndEnabledStatusFromProviders();
        }

        private void DiskEtcProviderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Selections")
            {
                return;
            }
            UpdateLicenseCheckedAndEnabledStatusFromProviders();
        }
        #endregion

        private void UpdateLicenseCheckedAndEnabledStatusFromProviders()
        {
            var noOperatingSystemSelected = diskEtcProvider.Selections.SelectedOperatingSystem == null;
            // Keys are matched case-sensitively by the default string comparer, and identifiers
            // outside the map fall through to plain enabling. Example: with an OS chosen and
            // SANPercent 0, "nfs" is enabled while "iscsi" is unchecked and disabled.
            var actionMap = new System.Collections.Generic.Dictionary<string, System.Action<LicenseOptionViewModel>> 
            {
                {"nfs", UpdateNASLicense},
                {"cifs", UpdateNASLicense},
                {"fcp", UpdateSANLicense},
                {"iscsi", UpdateSANLicense},
                {"fcoe", UpdateSANLicense}
            };
            foreach (LicenseOptionViewModel licenseOption in licensesViewModel)
            {
                if (noOperatingSystemSelected)
                {
                    // Disabled but left checked; only the NAS and SAN updaters clear the checked
                    // state.
                    licenseOption.IsEnabled = false;
                }
                else if (actionMap.ContainsKey(licenseOption.Identifier))
                {
                    var action = actionMap[licenseOption.Identifier];
                    action.Invoke(licenseOption);
                }
                else
                {
                    licenseOption.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Needs a selected operating system, since StartsWith on a null string throws. A name
        /// beginning with "8" turns the option off and unchecks it.
        /// </summary>
        private void UpdateSyncMirrorLocal(LicenseOptionViewModel option)
        {
            if (diskEtcProvider.Selections.SelectedOperatingSystem.StartsWith("8"))
            {
                option.IsEnabled = false;
                option.IsChecked = false;
                return;
            }
            option.IsEnabled = true;
        }

        /// <summary>
        /// Enabling never re-checks an option, so a NAS option unchecked at 100 percent stays
        /// unchecked when the split drops below 100.
        /// </summary>
        private void UpdateNASLicense(LicenseOptionViewModel option)
        {
            if (basicCapacityProvider.SANPercent == 100)
            {
                option.IsChecked = false;
                option.IsEnabled = false;
                return;
            }
            option.IsEnabled = true;
        }

        private void UpdateSANLicense(LicenseOptionViewModel option)
        {
            if (basicCapacityProvider.SANPercent == 0)
            {
                option.IsChecked = false;
                option.IsEnabled = false;
                return;
            }
            option.IsEnabled = true;
        }

        #region Helper methods
        /// <summary>
        /// An identifier with no matching selection is silently ignored.
        /// </summary>
        private void UncheckAndDisableLicenseOption(string optionIdentifier)
        {
            LicenseOptionSelection option = GetSpecificLicenseOptionSelection(optionIdentifier);
            if (option != null)
            {
                option.IsChecked = false;
                option.IsEnabled = false;
            }
        }

        /// <summary>
        /// SingleOrDefault returns null when no option matches and throws InvalidOperationException
        /// when several share the identifier.
        /// </summary>
        private LicenseOptionSelection GetSpecificLicenseOptionSelection(string optionIdentifier)
        {
            return licensesViewModel.LicenseOptionSelections
                .SingleOrDefault(option => option.LicenseOption.LicenseIdentifier == optionIdentifier);
        }
        #endregion

    }
}
