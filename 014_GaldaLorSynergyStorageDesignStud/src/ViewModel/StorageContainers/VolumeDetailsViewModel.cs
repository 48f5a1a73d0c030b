/*
 * Presents one Volume on its details screen. It converts the volume's byte sizes into values in
 * the unit labelled "G", works out LUN percentages, and builds the child view models for
 * snapshots, options and other panels on demand. The constructor subscribes to the volume's
 * PropertyChanged, so any change to the volume re-raises the derived property names through
 * RefreshProperties. Two commands switch the sizing editor between automatic and manual, and
 * isAutomaticMode records which one is active. BeginEdit saves the guarantee and the unit, and
 * CancelEdit writes them back and rebuilds the editor, so CancelEdit relies on a BeginEdit having
 * run first.
 */
using System;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using System.ComponentModel;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System.Windows.Controls;
using System.Windows;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using SizeConverter = GaldaLor.Synergy.CommonMath.Units.SizeConverter;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    [AutoNotifyPropertyChanged]
    public class VolumeDetailsViewModel : StorageContainersViewModelBase
    {
        #region Instantiation
        
        /// <summary>
        /// Guarantee type read by CopyOrignalValueForUndo at BeginEdit; CancelEdit writes it back
        /// into Volume.Options.
        /// </summary>
        private string volGuarateeBeforeEditing;
        /// <summary>
        /// Unit label the manual editor showed at BeginEdit, or gunit when in automatic mode;
        /// CancelEdit passes it to the rebuilt manual editor.
        /// </summary>
        private string selectedUnitBeforeEditing;
        /// <summary>
        /// Set by SetAutoEditor and SetManualEditor. It decides which editor CancelEdit rebuilds
        /// and whether CopyOrignalValueForUndo may cast the editor to the manual type.
        /// </summary>
        private bool isAutomaticMode;

        public Volume Volume { get; private set; }
        public VolumeSizingEditorBase VolumeSizingEditor { get; set; }
        public ComposableCommand SetAutomaticalMode { get; private set; }
        public ComposableCommand SetManualMode { get; private set; }
        public VolumeSnapshotsViewModel VolumeSnapshotsViewModel { get; private set; }
        public IProvideUndo UndoProvider { get; private set; }

        /// <summary>
        /// Each Make call builds a fresh child over the same Volume and replaces the stored one, so
        /// the property always holds the most recently made instance.
        /// </summary>
        public VolumeSnapshotsViewModel MakeVolumeSnapshotsViewModel()
        {
            VolumeSnapshotsViewModel = new VolumeSnapshotsViewModel(Volume);
            return VolumeSnapshotsViewModel;
        }

        public VolumeOptionsViewModel VolumeOptionsViewModel { get; private set; }
        public VolumeOptionsViewModel MakeVolumeOptionsViewModel()
        {
            VolumeOptionsViewModel = new VolumeOptionsViewModel(Volume);
            return VolumeOptionsViewModel;
        }

        public VolumeAutoDeleteViewModel VolumeAutoDeleteViewModel { get; private set; }
        public VolumeAutoDeleteViewModel MakeVolumeAutoDeleteViewModel()
        {
            VolumeAutoDeleteViewModel = new VolumeAutoDeleteViewModel(Volume);
            return VolumeAutoDeleteViewModel;
        }

        public VolumeDeduplicationViewModel VolumeDeduplicationViewModel { get; private set; }
        public VolumeDeduplicationViewModel MakeVolumeDeduplicationViewModel()
        {
            VolumeDeduplicationViewModel = new VolumeDeduplicationViewModel(Volume);
            return VolumeDeduplicationViewModel;
        }

        public VolumeAutoGrowViewModel VolumeAutoGrowViewModel { get; private set; }
        public VolumeAutoGrowViewModel MakeVolumeAutoGrowViewModel()
        {
            VolumeAutoGrowViewModel = new VolumeAutoGrowViewModel(Volume);
            return VolumeAutoGrowViewModel;
        }

        public VolumeSnapLockViewModel VolumeSnapLockViewModel { get; private set; }
        public VolumeSnapLockViewModel MakeVolumeSnapLockViewModel()
        {
            VolumeSnapLockViewModel = new VolumeSnapLockViewModel(Volume);
            return VolumeSnapLockViewModel;
        }

        public VolumeJunctionPathViewModel VolumeJunctionPathViewModel { get; private set; }
        public VolumeJunctionPathViewModel MakeVolumeJunctionPathViewModel()
        {
            // The junction path child is the only one given UndoProvider, which is assigned at the
            // end of the constructor.
            VolumeJunctionPathViewModel = new VolumeJunctionPathViewModel(Volume, UndoProvider);
            return VolumeJunctionPathViewModel;
        }

        public bool IsSelected { get; set; }
        /// <summary>
        /// Copied from Volume.SnapReserve_Pct once in the constructor; RefreshProperties does not
        /// re-raise it.
        /// </summary>
        public int SnapReservePercent { get; set; }
        public VolumeDetailsViewModel Self { get { return this; } }
        /// <summary>
        /// False only when the volume is its VServer's root volume; true when there is no VServer.
        /// </summary>
        public bool IsVServerEditable { get { return Volume.VServer != null && Volume.VServer.RootVolume == Volume ? false : true; } }

        //Instantiation
        #endregion Instantiation

        #region UI Support
        private string gunit = UnitBaseToLabelConverter.GetLabel("G");

        public VolumeDetailsViewModel(Volume volume) : base()
        {
            ObjectTitle = null;
            // EditingObject and Volume refer to the same instance, so base edit handling works on
            // the model object directly.
            EditingObject = Volume = volume;
            SnapReservePercent = Volume.SnapReserve_Pct;
            // Any property change on the volume re-raises every derived size and percentage name.
            Volume.PropertyChanged += (param0, param1) => { RefreshProperties(); };
            SetAutomaticalMode = new ComposableCommand(SetAutoEditor);
            SetManualMode = new ComposableCommand(SetManualEditor);
            // Starts in manual mode, with ChoosePropertyUnit picking the first unit.
            SetManualEditor();

            // It's ok that we use the global undo provider at this time because the underlying linked list preserved previous undo operation if they exist
            UndoProvider = ((ScenarioModel)volume.Model).UndoProvider;
        }

        private void SetAutoEditor()
        {

            VolumeSizingEditor = new VolumeAutoSizingEditor(Volume);
            // Raises the typed accessor name, not VolumeSizingEditor, so bindings to
            // VolumeAutoSizingEditor re-read the cast result.
            OnPropertyChanged("VolumeAutoSizingEditor");
            isAutomaticMode = true;
        }

        private void SetManualEditor()
        {
            var propertyUnit = ChoosePropertyUnit();
            VolumeSizingEditor = new VolumeManualSizingEditor(Volume, propertyUnit);
            OnPropertyChanged("VolumeManualSizingEditor");
            isAutomaticMode = false;
        }


        private string ChoosePropertyUnit()
        {
            // Zero bytes returns the G label without converting anything.
            if (Volume.ProvisionedSize_Bytes == 0) return gunit;
            // A size below 1 in G switches to the M label; for example, a volume converting to 0.5
            // in G is shown in M.
            if (Convert.ToDecimal(SizeConverter.ConvertByteToSizeInUnit(Volume.ProvisionedSize_Bytes, gunit)) < 1) return UnitBaseToLabelConverter.GetLabel("M");
            return gunit;
        }

        //UI Support
        #endregion UI Support

        #region View Support

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new VolumeDetailsView();
        }

        public decimal VolSize
        {
            get
            {
                return SizeConverter.ConvertByteToSizeInUnit(Volume.ProvisionedSize_Bytes, gunit);
            }
        }

        // SnapShotReservedSize
        public decimal SnapShotReservedSize
        {
            get
            {
                // Example: VolSize 100 with a 20 percent reserve gives 20.
                return VolSize * (Volume.SnapReserve_Pct) / 100.00M;
            }
        }

        public decimal VolUsableSize
        {
            get
            {
                // Same example gives 100 × (1 − 0.2) = 80, so this plus SnapShotReservedSize
                // equals VolSize.
                return VolSize * (1.00M - (Volume.SnapReserve_Pct) / 100.00M);
            }
        }

        public decimal ProvisionedLunSize
        {
            get
            {
                return SizeConverter.ConvertByteToSizeInUnit(GaldaLor.Synergy.Model.Things.ExtendsVolume.GetProvisionedLunSize_Bytes(Volume), gunit);
            }
        }
        // Percentage
        public decimal ProvisionedLunSize_Pct
        {
            get
            {
                if (Volume.ProvisionedSize_Bytes > 0)
                {
                    // Both values are cast to decimal before dividing so the fraction is kept; 50
                    // LUN bytes over 200 provisioned gives 25. The > 0 guard avoids dividing by
                    // zero.
                    return (decimal)GaldaLor.Synergy.Model.Things.ExtendsVolume.GetProvisionedLunSize_Bytes(Volume) / (decimal)Volume.ProvisionedSize_Bytes * 100;
                }
                return 0M;
            }
        }

        public decimal TotalSizeOfReservedLUN
        {
            get
            {
                return SizeConverter.ConvertByteToSizeInUnit(GaldaLor.Synergy.Model.Things.ExtendsVolume.GetReservedLunSize_Bytes(Volume), gunit);
            }
        }
        // Percentage
        public decimal TotalSizeOfReservedLUN_Pct
        {
            get
            {
                if (Volume.ProvisionedSize_Bytes > 0)
                {
                    return (decimal)GaldaLor.Synergy.Model.Things.ExtendsVolume.GetReservedLunSize_Bytes(Volume) / (decimal)Volume.ProvisionedSize_Bytes * 100;
                }
                return 0M;
            }
        }

        public string ReservedLunPctFontcolor
        {
            get
            {
                // Only values strictly above 100 percent turn red; exactly 100 stays black.
                return TotalSizeOfReservedLUN_Pct > 100 ? "red" : "black";
            }
        }

        // SpaceReservedByLUNs
        public decimal SpaceReservedByLUNs
        {
            get
            {
                return SizeConverter.ConvertByteToSizeInUnit(GaldaLor.Synergy.Model.Things.ExtendsVolume.GetSpaceReservedByLun_Bytes(Volume), gunit);
            }
        }
        // Percentage
        public decimal SpaceReservedByLUNs_Pct
        {
            get
            {
                if (Volume.ProvisionedSize_Bytes > 0)
                {
                    return (decimal)GaldaLor.Synergy.Model.Things.ExtendsVolume.GetSpaceReservedByLun_Bytes(Volume) / (decimal)Volume.ProvisionedSize_Bytes * 100;
                }
                return 0M;
            }
        }
        public bool IsCMode { get { return ExtendsVolume.IsCMode(Volume); } }
        public bool Is7Mode { get { return !IsCMode; } }
        public string VisibilityIsCMode
        {
            get
            {
                // The strings match WPF Visibility names so a binding can convert them.
                return IsCMode ? "Visible" : "Collapsed";
            }
        }

        public INotifiableCollection<VServer> VServers
        {
            // Null when the volume has no aggregate and therefore no cluster.
            get { return GetBelongedCluster() != null ? GetBelongedCluster().VServers : null; }
        }
        public INotifiableCollection<Aggregate> Aggregates
        {
            get
            {
                var cluster = GetBelongedCluster();
                if (cluster != null)
                    return cluster.Model.DeriveIndex<Aggregate>(a => a.Controller != null && a.Controller.StorageSystem.Cluster == cluster, this); // Assignable Aggregate
                // Without a cluster, it falls back to the aggregates of the volume's own
                // controller, or null when the volume has no aggregate.
                return Volume.Aggregate == null ? null : Volume.Aggregate.Controller.Aggregates;
            }
        }

        public VolumeAutoSizingEditor VolumeAutoSizingEditor
        {
            get
            {
                // Null whenever the current editor is the other kind, so at most one of the two
                // typed accessors is non-null.
                return VolumeSizingEditor is VolumeAutoSizingEditor ? (VolumeAutoSizingEditor)VolumeSizingEditor : null;
            }
        }

        public VolumeManualSizingEditor VolumeManualSizingEditor
        {
            get
            {
                return VolumeSizingEditor is VolumeManualSizingEditor ? (VolumeManualSizingEditor)VolumeSizingEditor : null;
            }
        }

        #endregion View Support

        #region Event Support

        /// <summary>
        /// Derived values are not raised by the aspect, so they are notified here by name.
        /// ProvisionedLunSize and TotalSizeOfReservedLUN are in this list too.
        /// </summary>
        public void RefreshProperties()
        {
            // IsCMode, VServers, Aggregates and SnapReservePercent are not raised here.
            OnPropertyChanged("VolSize");
            OnPropertyChanged("SnapShotReservedSize");
            OnPropertyChanged("VolUsableSize");
            OnPropertyChanged("ProvisionedLunSize");
            OnPropertyChanged("ProvisionedLunSize_Pct");
            OnPropertyChanged("TotalSizeOfReservedLUN");
            OnPropertyChanged("TotalSizeOfReservedLUN_Pct");
            OnPropertyChanged("SpaceReservedByLUNs_Pct");
            OnPropertyChanged("ReservedLunPctFontcolor");
            OnPropertyChanged("SpaceReservedByLUNs");
        }

        public override void BeginEdit()
        {
            // Base edit state is started first, then the guarantee and unit are captured.
            base.BeginEdit();
            CopyOrignalValueForUndo();
        }

        public override void CancelEdit()
        {
            base.CancelEdit();
            // Written back through SetVolGuarantee, so the key is added if it was removed during
            // editing.
            SetVolGuarantee(volGuarateeBeforeEditing);
            // Name and Aggregate are raised so the view re-reads values that base.CancelEdit may
            // have restored.
            OnPropertyChanged("Name");
            OnPropertyChanged("Aggregate");
            RefreshProperties();
            if (isAutomaticMode)
            {
                VolumeSizingEditor = new VolumeAutoSizingEditor(Volume);
                OnPropertyChanged("VolumeAutoSizingEditor");
            }
            else
            {
                // Uses the saved unit instead of ChoosePropertyUnit, so the unit shown before
                // editing comes back even if the size changed.
                VolumeSizingEditor = new VolumeManualSizingEditor(Volume, selectedUnitBeforeEditing);
                OnPropertyChanged("VolumeManualSizingEditor");
            }
        }

        private void CopyOrignalValueForUndo()
        {
            volGuarateeBeforeEditing = GaldaLor.Synergy.Model.Things.ExtendsVolume.GetVolumeGuaranteType(Volume);
            // In automatic mode the editor is not a manual one, so the cast below would fail;
            // gunit is stored in its place.
            if (isAutomaticMode)
            {
                selectedUnitBeforeEditing = gunit;
                return;
            }

            // This cast depends on isAutomaticMode being false only while a manual editor is set,
            // which SetManualEditor and CancelEdit maintain.
            selectedUnitBeforeEditing = ((VolumeManualSizingEditor)VolumeSizingEditor).SelectedUnit;
        }

        private void SetVolGuarantee(string value)
        {
            // Updates the key if present, otherwise adds it, so the saved value is written in both
            // cases.
            if (Volume.Options.ContainsKey("guarantee"))
            {
                Volume.Options["guarantee"] = value;
            }
            else
                Volume.Options.Add("guarantee", value);
        }

        private Cluster GetBelongedCluster()
        {
            // Walks aggregate → controller → storage system → cluster. It returns null only when
            // there is no aggregate.
            return Volume.Aggregate == null ? null : Volume.Aggregate.Controller.StorageSystem.Cluster;
        }

        #endregion Event Support
    }
}
