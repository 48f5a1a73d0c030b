/*
 * Base for volume sizing editors. It listens to the volume's PropertyChanged event from
 * construction until Dispose and re-raises change notices for its GiB-valued derived properties.
 * Those sizes are computed on each read from ProvisionedSize_Bytes and SnapReserve_Pct and are not
 * cached, so a change notice is enough for a binding to refresh. Subclasses extend
 * OnVolumePropertiesChanged and SetVolGuarantee.
 */
using System;
using System.ComponentModel;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    [AutoNotifyPropertyChanged]
    public partial class VolumeSizingEditorBase : IDisposable
    {

        public Volume Volume { get; private set; }
        public bool IsSelected { get; set; }

        public VolumeSizingEditorBase(Volume volume)
        {
            Volume = volume;
            // Detached in Dispose. Until then the volume holds a reference to this editor.
            Volume.PropertyChanged += OnVolumePropertiesChanged;
        }

        private Aggregate Aggregate => Volume.Aggregate;

        /// <summary>
        /// Example: 200 GiB with a 5% reserve gives 200 × 5 / 100 = 10 GiB.
        /// </summary>
        public decimal SnapReservedSize_GiB => VolSize_GiB * Volume.SnapReserve_Pct / 100;

        public string VolGuarantee
        {
            get { return Volume.GetVolumeGuaranteType(); }
            set { SetVolGuarantee(value); }
        }

        public decimal VolSize_GiB => SizeConverter.ConvertByteToSizeInUnit(Volume.ProvisionedSize_Bytes, "GiB");

        public decimal VolUsableSize_GiB
        {
            get
            {
                // Example: 100 GiB provisioned with a 20% reserve leaves 80 GiB. The cast
                // truncates the product to whole bytes.
                var usable = Volume.ProvisionedSize_Bytes * (1 - (decimal)Volume.SnapReserve_Pct / 100);
                return SizeConverter.ConvertByteToSizeInUnit((long)usable, "GiB");
            }
        }

        public virtual void OnVolumePropertiesChanged(object sender, PropertyChangedEventArgs arg)
        {
            // The maximum size depends on the aggregate's platform limits, so both max-size
            // properties are re-raised when the aggregate changes.
            if (arg.PropertyName == "Aggregate")
            {
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("MaxVolSize_GiB");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("MaxVolSize");
            }
            else if (arg.PropertyName == "SnapReserve_Pct")
            {
                NotifyUsableSizeChange();
            }
            else if (arg.PropertyName == "ProvisionedSize_Bytes")
            {
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("VolSize_GiB");
                // A size change alters both the reserve and the usable size, so these are
                // re-raised together with VolSize_GiB.
                NotifyUsableSizeChange();
            }
        }

        public void NotifyUsableSizeChange()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SnapReservedSize_GiB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("VolUsableSize_GiB");
        }

        /// <summary>
        /// Returns 16 when the volume has no aggregate, controller or known platform. Otherwise the limit comes
        /// from the bound platform row and depends on whether the aggregate is 64-bit.
        /// </summary>
        protected TiB GetMaxAggregateSize()
        {
            if (Volume.Aggregate?.Controller != null)
            {

                var psid_row = Volume.Aggregate.Controller.StorageSystem.BoundPlatformIfKnown;
                if (psid_row == null)
                {
                    return (TiB)16M;
                }
                if (Aggregate != null)
                {
                    var aggrType = Aggregate.AggrType;
                    // Large64Bit aggregates use the platform's 64-bit limit, and every other type
                    // uses the 32-bit limit.
                    return (TiB)(aggrType == AggregateType.Large64Bit ? psid_row.MaxAggrSize64bit_TB : psid_row.MaxAggrSize32bit_TB);
                }
                return (TiB)psid_row.MaxAggrSize32bit_TB;
            }
            return (TiB)16M;
        }

        protected virtual void SetVolGuarantee(string value)
        {
            // Updates the existing guarantee entry or adds a new one, so the key is stored only
            // once.
            if (Volume.Options.ContainsKey("guarantee"))
            {
                Volume.Options["guarantee"] = value;
            }
            else
            {
                Volume.Options.Add("guarantee", value);
            }
        }


        public void Dispose()
        {
            Volume.PropertyChanged -= OnVolumePropertiesChanged;
        }
    }
}
