/*
 * Edits an infinite volume's provisioned size, its SnapDiff flag and its guarantee, and keeps a
 * TiB-valued VolSize field in step with the volume's byte size. Each edit runs inside an undo
 * group, and then the builder recreates the volume's constituents. Volume property events arrive
 * at OnVolumePropertiesChanged. It lets the base raise the GiB notifications and adds the TiB
 * ones. It also reloads VolSize from bytes, except while this editor's own SetVolSize is writing,
 * which the updating flag marks.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    [AutoNotifyPropertyChanged]
    public class InfiniteVolumeManualSizingEditor : VolumeSizingEditorBase, INeedIndirectValidation
    {
        /// <summary>
        /// Size in TiB as shown to the user. Only SetVolSize and InitializeVolSize write it, so it
        /// matches ProvisionedSize_Bytes.
        /// </summary>
        private decimal volSize;

        public bool SnapDiff
        {
            get { return infiniteVol.EnableSnapdiff; }
            set
            {
                // The grouping makes the flag change and the rebuilt constituents undo as a single
                // step.
                using (UndoGroupWrapperFactory.GetUndoGroupWrapper(Volume, "enable SnapDiff"))
                {
                    infiniteVol.EnableSnapdiff = value;
                    builder.CreateConstituents();
                    // Rebuilt constituents can change the namespace total that the usable-size
                    // property reads, so the derived TiB bindings are refreshed here.
                    NotifyDerivedUsableSizeChange();
                }
            }
        }


        public decimal VolSize
        {
            get
            {
                return volSize;
            }
            set
            {
                SetVolSize(value);
            }
        }

        /// <summary>
        /// True while SetVolSize writes the byte size. The ProvisionedSize_Bytes event that this
        /// write fires then does not overwrite volSize with a value converted back from bytes.
        /// </summary>
        private bool updating;

        private readonly InfiniteVolume infiniteVol;
        private readonly InfiniteVolumeBuilder builder;

        public InfiniteVolumeManualSizingEditor(InfiniteVolume volume, InfiniteVolumeBuilder builder = null) : base(volume)
        {
            
            // It reads only through the base's Volume, so it can run before builder and
            // infiniteVol are assigned.
            InitializeVolSize();
            this.builder = builder;
            infiniteVol = (InfiniteVolume)Volume;

        }

        protected override void SetVolGuarantee(string value)
        {
            using (UndoGroupWrapperFactory.GetUndoGroupWrapper(Volume, "set infinite volume provisioning "))
            {
                base.SetVolGuarantee(value);
                // Constituents are rebuilt after the option is written, so they reflect the new
                // guarantee. Both steps share one undo group.
                builder.CreateConstituents();
            }
        }
        public decimal MaxVolSize => 20480M;


        private void SetVolSize(decimal value)
        {
            var undoProvider = (Volume.Model as ScenarioModel).UndoProvider;
            using (new UndoGroupWrapper(undoProvider, $"set infinte volume size {value}"))
            {
                updating = true;
                // The byte size is written while updating is set, so the property event fired by
                // this assignment skips reloading volSize.
                Volume.ProvisionedSize_Bytes = SizeConverter.ConvertSizeToByte(value, "TiB");
                volSize = value;
                builder.CreateConstituents();
                updating = false;
            }
        }

        private void InitializeVolSize()
        {
            volSize = SizeConverter.ConvertByteToSizeInUnit(Volume.ProvisionedSize_Bytes, "TiB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("VolSize");
        }

        public override void OnVolumePropertiesChanged(object sender, PropertyChangedEventArgs arg)
        {
            base.OnVolumePropertiesChanged(sender, arg);
            NotifyDerivedProperties(sender, arg);
            if (arg.PropertyName == "ProvisionedSize_Bytes")
            {
                // Size changes that come from elsewhere reload volSize. The editor's own writes,
                // and events flagged by IsSafeToIgnoreForUndo, are skipped.
                if (!updating && !arg.IsSafeToIgnoreForUndo())
                {
                    InitializeVolSize();
                }
            }
        }

        public void NotifyDerivedProperties(object sender, PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "SnapReserve_Pct")
            {
                NotifyDerivedUsableSizeChange();
            }
            else if (arg.PropertyName == "ProvisionedSize_Bytes")
            {
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("VolSize_TiB");
                NotifyDerivedUsableSizeChange();
            }
        }


        public void NotifyDerivedUsableSizeChange()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SnapReservedSize_TiB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("VolUsableSize_TiB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("NamespaceConstituentSize_TiB");

        }

        public decimal SnapReservedSize_TiB => ((TiB)(GiB)SnapReservedSize_GiB).Value;

        public decimal VolSize_TiB => ((TiB)(GiB)VolSize_GiB).Value;

        public decimal VolUsableSize_TiB
        {
            get
            {
                var nsSum = GetNamespaceConstituentTotalSize();
                // Namespace and mirror constituents are subtracted first, and the snap reserve is
                // taken after that. Example: 10 TiB provisioned, 1 TiB of namespace constituents
                // and a 5% reserve give 9 × 0.95 = 8.55 TiB. The cast truncates to whole bytes
                // before the conversion.
                var usable = (Volume.ProvisionedSize_Bytes - nsSum) * (1 - (decimal)Volume.SnapReserve_Pct / 100);
                return ((TiB)KiB.ByteValueToKiB((long)usable)).Value;
            }
        }
        public decimal NamespaceConstituentSize_TiB => (((TiB)KiB.ByteValueToKiB(GetNamespaceConstituentTotalSize())).Value);

        private long GetNamespaceConstituentTotalSize()
        {
            // Only the Namespace and NameSpaceMirror roles count. With none of them the sum is 0,
            // and the usable size becomes the whole provisioned size less the reserve.
            IEnumerable<long> ss = infiniteVol.Constituents.Where(v => v.ConstituentRole == ConstituentRoleType.Namespace
                                                                    || v.ConstituentRole == ConstituentRoleType.NameSpaceMirror)
                                                         .Select(c => c.ProvisionedSize_Bytes);
            return ss.Sum();
        }


        /// <summary>
        /// Indirection for GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util.INeedIndirectValidation
        /// </summary>
        void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            switch (propertyName)
            {
                case "VolSize":
                    // Validation of VolSize is reported against ProvisionedSize_Bytes, the volume
                    // property that it writes. Other properties keep their own target.
                    targetChanger.SetNewTarget(Volume, "ProvisionedSize_Bytes");
                    break;
                default:
                    break;
            }
        }


    }
}
