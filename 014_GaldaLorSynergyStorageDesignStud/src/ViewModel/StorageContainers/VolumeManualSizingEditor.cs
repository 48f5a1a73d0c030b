/*
 * Lets the user edit a volume's provisioned size as a number in a chosen unit and writes it back
 * as Volume.ProvisionedSize_Bytes. Every size or unit edit pushes the previous unit onto a stack.
 * When the byte size changes from outside, the most recently pushed unit is popped and the shown
 * value is recomputed from the bytes. This happens only when the change does not come from this
 * class's own write and is not marked as safe to ignore for undo. Changing the unit keeps the
 * number, reads it in the new unit and caps it at the aggregate limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    /// <summary>
    /// Volume editor where user can define volume size  by a customized unit value.
    /// </summary>
    public class VolumeManualSizingEditor : VolumeSizingEditorBase
    {
        private decimal volSize;
        private string selectedUnit;
        private Stack<string> unitChanges;
        private bool updating = false;

        public VolumeManualSizingEditor(Volume volume, string unit = null)
            : base(volume)
        {
            if (string.IsNullOrEmpty(unit))
            {
                // When no unit is given, the label for "G" is used.
                this.selectedUnit = UnitBaseToLabelConverter.GetLabel("G");
            }
            else
            {
                this.selectedUnit = unit;
            }
            this.unitChanges = new Stack<string>();
            InitializeVolSize();
        }

        /// <summary>
        /// Maximum volume size subjects to aggregate size limitation
        /// </summary>
        public long MaxVolSize
        {
            get
            {
                // The aggregate limit in TiB is converted to the selected unit and truncated to
                // long. Decimal units go through KiB or GiB first, and an unlisted label throws.
                TiB aggregateSize = this.GetMaxAggregateSize();
                switch (this.SelectedUnit)
                {
                    case "MiB": return (long)(MiB)aggregateSize;
                    case "GiB": return (long)(GiB)aggregateSize;
                    case "TiB": return (long)aggregateSize;
                    case "MB": return (long)(MB)(KiB)aggregateSize;
                    case "GB": return (long)(GB)(GiB)aggregateSize;
                    case "TB": return (long)(TB)aggregateSize;
                    default: throw new NotImplementedException();
                }
            }
        }

        public decimal VolSize 
        {
            get { return volSize; }
            set
            {
                // The previous unit is pushed before the write so the external-change path can
                // restore it.
                unitChanges.Push(this.selectedUnit);
                SetVolSize(value);
            }
        }

        //User Specific Unit Selection        
        public string SelectedUnit 
        {
            get { return selectedUnit; }
            set
            {
                unitChanges.Push(this.selectedUnit);
                // The number is not converted. For example, 500 GiB switched to TiB becomes 500
                // TiB, or becomes the maximum with a VolSize notification if 500 exceeds it. A
                // value of 0 is not written back.
                decimal oldVol = volSize;
                this.selectedUnit = value;
                bool volMaxed = false;
                if (oldVol > MaxVolSize)
                {
                    oldVol = MaxVolSize;
                    volMaxed = true;
                }
                if (oldVol > 0)
                {
                    SetVolSize(oldVol);
                    if (volMaxed) ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("VolSize");
                }
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("MaxVolSize");
            }
        }

        private void SetVolSize(decimal value)
        {
            // The flag lets OnVolumePropertiesChanged ignore the byte change raised by this write.
            updating = true;
            Volume.ProvisionedSize_Bytes = SizeConverter.ConvertSizeToByte(value, this.selectedUnit);
            this.volSize = value;
            updating = false;
        }

        private void InitializeVolSize()
        {
            // The stored bytes are read back in the selected unit.
            volSize = SizeConverter.ConvertByteToSizeInUnit(Volume.ProvisionedSize_Bytes, selectedUnit);
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedUnit");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("VolSize");
        }

        public override void OnVolumePropertiesChanged(object sender, PropertyChangedEventArgs arg)
        {
            base.OnVolumePropertiesChanged(sender, arg);
            if (arg.PropertyName == "ProvisionedSize_Bytes" && !updating && !updating && !ExtendsPropertyChangedEventArgs.IsSafeToIgnoreForUndo(arg))
            {
                // If the stack is empty, the current unit is kept.
                if (unitChanges.Count > 0)
                {
                    selectedUnit = unitChanges.Pop();
                }
                InitializeVolSize();
            }
        }
    }
}
