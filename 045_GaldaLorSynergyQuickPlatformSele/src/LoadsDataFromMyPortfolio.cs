/*
 * Restores saved Quick Platform Selector inputs from a MyPortfolio data node into the view models
 * behind a QPSView. LoadData deserializes one UserInputsAndSelectionsWeNeedToSave object from text
 * stored on a child node. It then copies that object's storage, drive/shelf/OS, option, platform
 * and license sections into the matching view models, and finally clears the dirty state.
 * Deserialization goes through FixingBinder, which maps saved type names onto current types by
 * their last name segment, while a temporary AssemblyResolve handler matches assemblies by simple
 * name. The view models must already be the subviews' DataContexts, because each loader casts them
 * to concrete types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.View;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;
using com.galdalor.pelnevan.synergy.pluginAPI;
namespace GaldaLor.Synergy.QuickPlatformSelector
{
    /// <summary>
    /// QuickPlatformSelectorBehaviorFactory creates one of these per view and hands its LoadData
    /// method to the view as the LoadsDataFromMyPortfolio delegate.
    /// </summary>
    public class LoadsDataFromMyPortfolio
    {
        #region Constructors
        public LoadsDataFromMyPortfolio(IManageDirtyState dirtyStateManager) { this.dirtyStateManager = dirtyStateManager; }
        #endregion
        #region Property Change Handlers
        /// <summary>
        /// Deserialization happens before any view model is touched, so a bad blob changes nothing;
        /// an exception in a later loader leaves the earlier sections applied and the dirty state
        /// not cleared.
        /// </summary>
        public void LoadData(MyPortfolioDataRootNode myPortfolioDataRootNode, QPSView qpsView)
        {
            var inputs = GetPersistedUserInputsAndSelectionsWeNeedToSaveObjecte(myPortfolioDataRootNode);
            LoadStorageRequirements(inputs, qpsView);
            LoadDriveShelfAndOS(inputs, qpsView);
            LoadOptions(inputs, qpsView);
            LoadPlatform(inputs, qpsView);
            LoadLicenses(inputs, qpsView);
            // Cleared last so the freshly loaded selections count as unchanged, including any
            // dirty marking raised by the property setters above.
            dirtyStateManager.Clear();
        }
        private void LoadPlatform(UserInputsAndSelectionsWeNeedToSave inputs, QPSView qpsView)
        {
            var selectPlatformViewModel = (SelectPlatformViewModel)qpsView.SelectPlatformView.DataContext;
            
            // With no saved model the current platform selection is left as it is; otherwise only
            // the model number is carried over.
            if (inputs.SelectedModel != null)
            {
                selectPlatformViewModel.SelectedPlatformModelNumber = inputs.SelectedModel.ModelNumber;
            }
        }
        private void LoadLicenses(UserInputsAndSelectionsWeNeedToSave inputs, QPSView qpsView)
        {
            var selectLicensesViewModel = (SelectLicensesViewModel) qpsView.SelectLicensesView.DataContext;
            selectLicensesViewModel.LicenseOptionSelections = inputs.LicenseOptionSelections;
        }
        private void LoadStorageRequirements(UserInputsAndSelectionsWeNeedToSave inputs, QPSView qpsView)
        {
            var storageRequirementViewModel = (StorageRequirementViewModel)qpsView.StorageRequirementsView.DataContext;
            storageRequirementViewModel.RequestedCapacity = inputs.StorageRequirementSelections.TotalDataSize;
            storageRequirementViewModel.RequestedCapacityUnits = inputs.StorageRequirementSelections.UserPreferredUnits;
            // Proportions are fractions scaled to percent and then truncated by the int cast: a
            // SANProportion of 0.375 gives 37.5 and then 37.
            storageRequirementViewModel.SANPercent = (int)GetProportionValue(inputs.StorageRequirementSelections.SANProportion);

        }
        private void LoadDriveShelfAndOS(UserInputsAndSelectionsWeNeedToSave inputs, QPSView qpsView)
        {
            var selectDiskViewModel = (SelectDiskViewModel)qpsView.SelectDiskView.DataContext;
            // A null saved drive leaves the current drive selection untouched.
            if (inputs.DiskShelfAndOperatingSystemSelections.SelectedDrive != null)
            {
                string selectedDriveString = inputs.DiskShelfAndOperatingSystemSelections.SelectedDrive.ToString();
                // Matches the saved drive by FuzzyDrive equality against the offered drive
                // options; SingleOrDefault throws if two options match and returns null if none
                // does.
                var driveViewModel = selectDiskViewModel.Drives.SingleOrDefault(driveWrapper => driveWrapper.FuzzyDrive != null && inputs.DiskShelfAndOperatingSystemSelections.SelectedDrive.Equals(driveWrapper.FuzzyDrive));
                if (driveViewModel == null)
                {
                    // An unmatched drive is only reported; loading carries on with the remaining
                    // sections.
                    MessageBox.Show("The scenario you are trying to open with QPS can not be loaded." + Environment.NewLine + "Reason:The selected drive (" + selectedDriveString + ") is no longer supported." + Environment.NewLine + "Please select a supported drive in QPS.", "Invalid inputs", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                    
                // Falls back to an option wrapping a null drive, so an unsupported saved drive
                // clears the choice instead of leaving the previous one selected.
                selectDiskViewModel.SelectedDrive = driveViewModel ?? new SelectDiskViewModel.SelectableDriveOption((FuzzyDrive)null) ;
            }
            if (inputs.DiskShelfAndOperatingSystemSelections.SelectedShelf != null)
            {
                var shelfViewModel = selectDiskViewModel.Shelves.SingleOrDefault(shelf => shelf.FuzzyShelf != null && shelf.FuzzyShelf.Equals(inputs.DiskShelfAndOperatingSystemSelections.SelectedShelf));
                // Uses the same matching as drives, but an unknown shelf is replaced silently with
                // a null-shelf option and no message is shown.
                selectDiskViewModel.SelectedShelf = shelfViewModel ?? new SelectDiskViewModel.SelectableShelfOption((FuzzyShelf)null) ;
            }
            
            // A null or empty saved OS falls back to the "Select Version" prompt text.
            selectDiskViewModel.SelectedOperatingSystem = !string.IsNullOrEmpty(inputs.DiskShelfAndOperatingSystemSelections.SelectedOperatingSystem) ? inputs.DiskShelfAndOperatingSystemSelections.SelectedOperatingSystem : "Select Version" ;
        }
        private void LoadOptions(UserInputsAndSelectionsWeNeedToSave inputs, QPSView qpsView)
        {
            var selectOptionsViewModel = (SelectOptionsViewModel) qpsView.SelectOptionsView.DataContext;
            var buildOptions = inputs.SystemBuildOptionSelections;
            var storageReqInputs = inputs.StorageRequirementSelections;
            selectOptionsViewModel.RootAggregate = buildOptions.DedicatedRootAggregate;
            selectOptionsViewModel.WholeDiskShelf = buildOptions.WholeDiskShelf;
            selectOptionsViewModel.LocalSyncMirror = buildOptions.LocalSyncMirror;
            selectOptionsViewModel.MultiPathHighAvailability = buildOptions.MultiPathHighAvailability;
            // Reserves get the same fraction-to-percent scaling but keep their decimal part, so
            // 0.055 becomes 5.5.
            selectOptionsViewModel.FractionalReservePercent = GetProportionValue(storageReqInputs.FractionalReserve);
            selectOptionsViewModel.SnapshotReservePercent = GetProportionValue(storageReqInputs.SnapReserve);
        }
        #endregion

        #region Persistence helpers
        /// <summary>
        /// Reads the text of the root node's child at index 5, turns it back into bytes with the
        /// Windows-1252 code page and binary-deserializes them. The root must have at least six
        /// children, or the indexer throws.
        /// </summary>
        private UserInputsAndSelectionsWeNeedToSave GetPersistedUserInputsAndSelectionsWeNeedToSaveObjecte
        (MyPortfolioDataRootNode myPortfolioDataRootNode)
        {
            // this is a bit tacky, but we gotta center these node number Jediian Mind tricks somewhere
            MyPortfolioNode myPortfolioRootNode = (MyPortfolioNode)myPortfolioDataRootNode.UserSelections;
            MyPortfolioNode myportfolioNodeContainingTxt = myPortfolioRootNode.Children[5];
            string txtXmlValue = myportfolioNodeContainingTxt.TextData;
            byte[] blobBytes = System.Text.Encoding.GetEncoding(1252).GetBytes(txtXmlValue);
            // Subscribed only for the duration of Deserialize; the finally block removes the
            // handler even when deserialization throws, so it does not stay attached to the
            // AppDomain.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            MemoryStream ms = new MemoryStream(blobBytes);
            try
            {
                IFormatter formatter = new BinaryFormatter();
                // The binder replaces the normal type lookup for every type named in the stream.
                formatter.Binder = new FixingBinder();
                UserInputsAndSelectionsWeNeedToSave inputs = (UserInputsAndSelectionsWeNeedToSave)formatter.Deserialize(ms);
                return inputs;
            }
            finally
            {
                ms.Close();
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            }
        }
        
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly currentAssembly = null;
            var name = args.Name.Split(',')[0];
            Assembly[] allAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in allAssemblies)
            {
                if (name == assembly.FullName.Split(',')[0])
                {
                    currentAssembly = assembly;
                    break;
                }
            }
            return currentAssembly;
        }

        #endregion

        #region Calculations

        /// <summary>
        /// Multiplies the wrapped decimal by 100, so a proportion of 0.2 yields 20.
        /// </summary>
        decimal GetProportionValue(Proportion prop) { return ((WrappedDecimal) prop).Value*100; }

        #endregion

        #region Fields
        private readonly IManageDirtyState dirtyStateManager;

        #endregion

        /// <summary>
        /// Resolves saved types by the text after the last dot of the type name, ignoring the
        /// assembly name and namespace. Types saved under another namespace or assembly therefore
        /// still land on the current classes.
        /// </summary>
        public class FixingBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var parts = typeName.Split('.');
                // For "A.B.Model.FuzzyDrive" this is "FuzzyDrive".
                var lastPart = parts[parts.Count() - 1];
                switch (lastPart)
                {
                    case "LicenseOption":
                        return typeof(LicenseOption);
                    case "UserInputsAndSelectionsWeNeedToSave":
                        return typeof(UserInputsAndSelectionsWeNeedToSave);
                    case "StorageRequirementSelections":
                        return typeof(StorageRequirementSelections);
                    case "DiskShelfAndOperatingSystemSelections":
                        return typeof(DiskShelfAndOperatingSystemSelections);
                    case "ModelInformation":
                        return typeof(ModelInformation);
                    case "LicenseOptionSelection":
                        return typeof(LicenseOptionSelection);
                    case "SystemBuildOptions":
                        return typeof(SystemBuildOptions);
                    case "FuzzyDrive":
                        return typeof(FuzzyDrive);
                    case "DriveType":
                        return typeof(CommonMath.DriveType);
                    case "FuzzyShelf":
                        return typeof(FuzzyShelf);
                    case "Proportion":
                        return typeof(Proportion);
                }
                // A generic list name carries its element's assembly details after the dots, so it
                // misses the switch and is matched here by prefix; only
                // List<LicenseOptionSelection> is accepted.
                if (typeName.StartsWith("System.Collections.Generic.List`1[[GaldaLor.Synergy.QuickPlatformSelector.Model.LicenseOptionSelection,"))
                    return typeof(List<LicenseOptionSelection>);

                // Any other type in the stream stops deserialization with this exception.
                throw new SerializationException(String.Format("{0} is not part of the saved selections.", typeName));
            }
        }
    }
}
