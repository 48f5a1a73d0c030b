/*
 * Adapts a single Lun for its details view. The constructor fills an empty OS type from the saved
 * settings, picks a display unit from the LUN's byte size, shows the size as an integer in that
 * unit, and subscribes to the Lun's PropertyChanged. Writes through LunSize or SelectedUnit
 * convert back to Lun.Size_Bytes. The Lun handler then recomputes the GiB summary figures, saves
 * OS type changes, and re-syncs the displayed size only when Size_Bytes changed outside
 * SetLunSize. Dispose must be called to detach that handler.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using GaldaLor.Synergy.Core.Interfaces;
using System.ComponentModel;
using SizeConverter = GaldaLor.Synergy.CommonMath.Units.SizeConverter;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
	[NotifyPropertyChanged]
	public partial class LunDetailsViewModel : StorageContainersViewModelBase, IDisposable
	{
		public Lun Lun { get; private set; }
		public decimal LunSize_GiB { get; private set; }
		public decimal SnapShotSize_GiB { get; private set; }
		public decimal ReservedLunSize_GiB { get; private set; }
		public decimal EffectiveLunSize_GiB { get; private set; }
		public LunMountPointProxy LunMountPoint { get; private set; }

		public LunSpacePlanningViewModel MakeLunSpacePlanningViewModel()
		{
			return new LunSpacePlanningViewModel(Lun);
		}

		public LunMappingViewModel MakeLunMappingViewModel()
		{
			return new LunMappingViewModel(Lun);
		}

		public LunDetailsViewModel(Lun lun)
		{
			ObjectTitle = "LUN Details";
			EditingObject = this.Lun = lun;

			//ask winthin SynergySettings and use this value to set lun.OSType on init
			if (string.IsNullOrEmpty(Lun.OSType))
				Lun.OSType = ReadOSLunTypeFromSynergySettings();

            // The unit must be chosen before InitializeLunSize, because that conversion reads
            // selectedUnit; the handler is attached only after the initial values are in place.
            selectedUnit = GetProperDefaultStorageUnit(Lun.Size_Bytes);
            InitializeLunSize();
            Lun.PropertyChanged += OnLunPropertyChange;

			unitChanges = new Stack<string>();

            RefreshLunSizeSummary();
			this.LunMountPoint = new LunMountPointProxy(lun);
		}

		private long lunSize;

		[NotNull]
		private string selectedUnit;

		public string SelectedUnit
		{
			get
			{
				return selectedUnit;
			}

			set
			{
				// The previous unit is pushed so OnLunPropertyChange can restore it if Size_Bytes
				// is later changed from outside this view model.
				unitChanges.Push(selectedUnit);
				selectedUnit = value;
				// With a non-zero size, changing the unit keeps the number and rescales the bytes:
				// a size of 5 in MiB switched to GiB writes 5 GiB to the Lun.
				if (lunSize > 0)
					SetLunSize(lunSize);
			}
		}
		public long LunSize
		{
			get
			{
				return lunSize;
			}

			set
			{
				unitChanges.Push(selectedUnit);
				lunSize = value;
				SetLunSize(lunSize);
			}
		}

		private Stack<string> unitChanges;
		private bool updating;

		public override UserControl CreateView()
		{
			return new LunDetailsView();
		}
		public LunDetailsViewModel Self { get { return this; } }
		public INotifiableCollection<Volume> Volumes
		{
			get
			{
				if (Lun.Volume.VServer != null)
					return Lun.Volume.VServer.Volumes;
				else
					return Lun.Volume.Aggregate.Controller.Volumes;
			}
		}
		public INotifiableCollection<VServer> VServers
		{
			get
			{
				// Returns null when the controller's storage system has no cluster.
				if (GetBelongedCluster() != null)
					return GetBelongedCluster().VServers;
				return null;
			}
		}

		#region Methods

		public void RefreshLunSizeSummary()
		{
			// Size_Bytes divided by 1024 gives KiB, and the unit casts convert that to GiB.
			GiB convertedValue = (GiB)(KiB)(Lun.Size_Bytes / 1024m);
			LunSize_GiB = (decimal)convertedValue;
			// Example: 100 GiB with reservation on, 50% fractional reserve and 20% space planning
			// gives reserved 50, snapshot 20, effective 170.
			ReservedLunSize_GiB = Lun.SpaceReservationIsEnabled ? LunSize_GiB * Lun.Volume.FractionalReserve_Pct / 100 : 0;
			SnapShotSize_GiB = (LunSize_GiB * Lun.SpacePlanningPctOfLunSize) / 100;
			EffectiveLunSize_GiB = LunSize_GiB + ReservedLunSize_GiB + SnapShotSize_GiB;
			((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("LunSize_GiB");
			((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ReservedLunSize_GiB");
			((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SnapShotSize_GiB");
			((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("EffectiveLunSize_GiB");
		}

		private void SetLunSize(decimal value)
		{
			// The flag tells OnLunPropertyChange that this change came from here, so it neither
			// pops a unit nor resets lunSize.
			updating = true;
			Lun.Size_Bytes = SizeConverter.ConvertSizeToByte(value, SelectedUnit);
			updating = false;
		}

		private void InitializeLunSize()
		{
			// The value is rounded to a whole number in the current unit, so fractional sizes lose
			// precision when shown.
			lunSize = (long)Decimal.Round(SizeConverter.ConvertByteToSizeInUnit(Lun.Size_Bytes, selectedUnit));	//LunSize user control reset the size to round integer part
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedUnit");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("LunSize");
		}

		private void OnLunPropertyChange(object sender, PropertyChangedEventArgs arg)
		{
			// When another source changed the byte size, the last pushed unit is restored and the
			// displayed size is rebuilt from the new bytes.
			if (arg.PropertyName == "Size_Bytes" && !updating)
			{
				if (unitChanges.Count > 0)
					selectedUnit = unitChanges.Pop();
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedUnit");
				InitializeLunSize();
			}
			// These three Lun properties feed the summary figures, so any of them forces a
			// recomputation.
			if (arg.PropertyName == "Size_Bytes" ||
				arg.PropertyName == "SpacePlanningPctOfLunSize" ||
				arg.PropertyName == "SpaceReservationIsEnabled")
			{
				RefreshLunSizeSummary();
			}
			if (arg.PropertyName.Equals("OSType"))
			{
				SaveOSLunTypeToSynergySettings();
			}
			if (arg.PropertyName.Equals("MappingStyle"))
			{
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("LunMountPoint");
			}
		}

        public string ReadOSLunTypeFromSynergySettings()
        {
			SynergySettings settings = SynergySettings.Instance;
			// A null default means a LUN with an empty OS type stays empty when no value has been
			// saved yet.
			return settings.GetValue("StorageDesignStudio", "lunOSType", null);
        }

        public void SaveOSLunTypeToSynergySettings()
		{
			SynergySettings settings = SynergySettings.Instance;
			settings.SetValue("StorageDesignStudio", "lunOSType", Lun.OSType);
		}

		private Cluster GetBelongedCluster()
		{
			return Lun.Volume.Aggregate.Controller.StorageSystem.Cluster;
		}

        public void Dispose()
        {
            // Without this, the Lun keeps a reference to this view model through the handler.
            Lun.PropertyChanged -= OnLunPropertyChange;
        }

        private static string GetProperDefaultStorageUnit(Int64 byte_size)
        {
            string MiBLabel = UnitBaseToLabelConverter.GetLabel("M");
            string GiBLabel = UnitBaseToLabelConverter.GetLabel("G");

            string properunit = MiBLabel;
            // A non-positive size or one above 10240 MiB moves to GiB, and above 10240 GiB to TiB.
            // For example, 20480 MiB is shown in GiB.
            if (byte_size <= 0 || SizeConverter.ConvertByteToSizeInUnit(byte_size, MiBLabel) > 10 * 1024)
            {
                properunit = GiBLabel;
                if (SizeConverter.ConvertByteToSizeInUnit(byte_size, GiBLabel) > 10 * 1024)
                    properunit = UnitBaseToLabelConverter.GetLabel("T");
            }
            return properunit;
        }

        #endregion
    }
}
