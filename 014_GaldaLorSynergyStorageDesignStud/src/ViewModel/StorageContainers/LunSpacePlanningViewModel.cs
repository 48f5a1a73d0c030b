/*
 * Keeps a LUN's space-planning settings in step with two derived snapshot-reserve sizes in GiB.
 * The constructor reads the LUN's percentage to choose the enabled state and the selected option,
 * then subscribes to the LUN's PropertyChanged, and Dispose unsubscribes. When backups-to-retain
 * or change rate change, the handler recomputes the percentage as their product, unless the
 * clearing flag is set while this class zeroes those inputs itself. Changes to size, inputs or
 * percentage raise notifications for the derived sizes.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System.ComponentModel;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    [AutoNotifyPropertyChanged]
    public partial class LunSpacePlanningViewModel: IDisposable
    {
        bool clearing = false;
        bool isSpacePlanningEnabled;

        public ComposableCommand SwitchSpacePlanningToPct { get; private set; }
        public LunSpacePlanningViewModel(Lun lun)
        {
            Lun = lun;
            SwitchSpacePlanningToPct = new ComposableCommand(ClearBackupSizePct);
            // A zero percentage means planning is off; otherwise any nonzero per-backup input
            // selects the per-backup option, and none selects the percentage option. For example,
            // 20 percent with 0 backups and 0 change rate selects the percentage option.
            if (Lun.SpacePlanningPctOfLunSize == 0)
            {
                this.isSpacePlanningEnabled = false;
            }
            else
            {
                this.isSpacePlanningEnabled = true;
                if (lun.BackupsToRetain > 0 || lun.ChangeRatePerBackup > 0)
                {
                    IsSpacePerBackupOptionSelected = true;
                }
                else
                {
                    IsPercentageOfLunSizeOptionSelected = true;
                }
            }

            Lun.PropertyChanged += new PropertyChangedEventHandler(OnLunPropertyChanged);
        }
        
        /// <summary>
        /// Clear the properties in lun if SpacePlanningPctOfLunSize is switched from > 0  to 0.
        /// </summary>
        public void ClearBackupSizePct()
        {
           // The flag makes the handler skip recomputing the percentage as 0 * 0 while the inputs
           // are zeroed, so SpacePlanningPctOfLunSize keeps its value.
           clearing = true;
           Lun.BackupsToRetain = 0;
           Lun.ChangeRatePerBackup = 0;
           ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("BackupForSnapShot_GiB_BasedOnChangeRate");
           clearing = false;
        }

        public Lun Lun { get; private set; }

        public bool IsSpacePlanningEnabled
        {
            get { return isSpacePlanningEnabled; }
            set
            {
                isSpacePlanningEnabled = value;
                if (!value)
                {
                    // The inputs are zeroed under the flag so the handler leaves the percentage
                    // alone, and the percentage is then set to zero directly.
                    clearing = true;
                    Lun.BackupsToRetain = 0;
                    Lun.ChangeRatePerBackup = 0;
                    Lun.SpacePlanningPctOfLunSize = 0;
                    clearing = false;
                }
            }
        }

        public decimal BackupForSnapShot_GiB
        {
            get
            {
                // Dividing bytes by 1024 gives KiB, which is then converted to GiB. For example,
                // 107374182400 bytes is 104857600 KiB, which is 100 GiB, and at 20 percent the
                // result is 20.
                GiB lunSize = (GiB)(KiB)((decimal)Lun.Size_Bytes / 1024M);
                return (decimal)(WrappedDecimal)lunSize * Lun.SpacePlanningPctOfLunSize / 100;
            }
        }

        public decimal BackupForSnapShot_GiB_BasedOnChangeRate
        {
            get
            {
                GiB lunSize = (GiB)(KiB)((decimal)Lun.Size_Bytes / 1024M);
                // For example, 100 GiB with 7 backups at 3 percent each gives 21 GiB. This equals
                // BackupForSnapShot_GiB whenever the percentage is the product of the inputs.
                return (decimal)(WrappedDecimal)lunSize * Lun.BackupsToRetain * Lun.ChangeRatePerBackup / 100;
            }
        }

        private void OnLunPropertyChanged(object sender, PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "Size_Bytes")
            {
                RefreshSnapShotSize();
            }
            else if (arg.PropertyName == "BackupsToRetain" || arg.PropertyName == "ChangeRatePerBackup")
            {
                if (!clearing)
                {
                    // For example, 7 backups at a 3 percent change rate gives 21.
                    Lun.SpacePlanningPctOfLunSize = Lun.BackupsToRetain * Lun.ChangeRatePerBackup;
                }
                RefreshSnapShotSize();
            }
            else if (arg.PropertyName == "SpacePlanningPctOfLunSize")
            {
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("BackupForSnapShot_GiB");
            }
        }

        private void RefreshSnapShotSize()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("BackupForSnapShot_GiB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("BackupForSnapShot_GiB_BasedOnChangeRate");
        }

        #region IDisposable
        public void Dispose()
        {
            // Removing a new delegate for the same method and target detaches the handler added in
            // the constructor.
            Lun.PropertyChanged -= new PropertyChangedEventHandler(OnLunPropertyChanged);
        }
        #endregion
        
        #region User Selector in UI        
        public bool IsSpacePerBackupOptionSelected { get; set; }

        public bool IsPercentageOfLunSizeOptionSelected { get; set; }

        #endregion 
    }
}
