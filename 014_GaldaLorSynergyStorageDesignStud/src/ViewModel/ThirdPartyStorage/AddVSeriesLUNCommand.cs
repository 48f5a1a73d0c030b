/*
 * Undoable command that opens the editor on a new LUN, held as a ThirdPartyDrive, in a drive set
 * that already has a storage system. The drive gets a generated name, its drive set and storage
 * system, a size taken from that system platform's drive size limits, and a one-drive LUN capacity
 * summary.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Building;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    public class AddVSeriesLUNCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            // A drive set without a StorageSystem is rejected because CreateThirdPartyDrive reads
            // the platform from it.
            return (parameter is ThirdPartyDriveSet) && (((ThirdPartyDriveSet)parameter).StorageSystem != null); 
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            ThirdPartyDriveSet driveSet = (ThirdPartyDriveSet)parameter;

            Navigator.SwitchToEditorWithNew<ThirdPartyDrive, ThirdPartyLUNViewModel>(
                thirdPartyDrive => new ThirdPartyLUNViewModel(thirdPartyDrive),
                () => { return CreateThirdPartyDrive(driveSet); });
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create LUN";
        }

        private ThirdPartyDrive CreateThirdPartyDrive(ThirdPartyDriveSet driveset)
        {
            // Item1 of the platform's drive size limits becomes the new drive's Size_Bytes.
            int size = VSeriesLunLimits.GetThirdPartyDriveSizeLimits((driveset).StorageSystem.BoundPlatformIfKnown).Item1;
            ThirdPartyDrive newDrive = new ThirdPartyDrive();
                        
            newDrive.Name = DetermineNewThirdPartyLunName.DetermineLunName(driveset);
            newDrive.DriveSet = driveset;
            newDrive.Size_Bytes = size;
            newDrive.CapacitySummary = new DriveSummary(DriveType.LUN, 0, 1, 0.938M, 0);

            newDrive.StorageSystem = driveset.StorageSystem;

            return newDrive;
        }
    }
}
