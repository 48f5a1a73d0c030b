/*
 * Wraps one Switch for editing in a view, with manufacturer and model selection, an image, a port
 * count and a delete command. The constructor copies the switch's manufacturer and model into
 * fields, then builds the command and the image from them. Setting Manufacturer only narrows the
 * Models list. Choosing a SwitchModel writes the model, manufacturer and type back into the
 * Switch, refreshes the image and announces a new PortCount. Deleting removes the switch and drops
 * this view model from the parent's SwitchViews collection.
 */
namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.Data;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Resources;

    [AutoNotifyPropertyChanged(CreateBaseMethods=true)]
    public partial class SwitchViewModel
    {
        #region Private Members
        /// <summary>
        /// Selected model row; may be null, in which case PortCount returns 0 and UpdateImage
        /// passes an empty name.
        /// </summary>
        private SwitchRow switchModel;
        /// <summary>
        /// Manufacturer filter for Models; setting it leaves the underlying Switch unchanged.
        /// </summary>
        private string manufacturer;
        /// <summary>
        /// Parent whose SwitchViews collection holds this instance and is edited on delete.
        /// </summary>
        private SwitchDetailViewModel mySwitchDetailViewModel;
        #endregion

        #region Properties

        public Switch Switch { get; private set; }

        public object Image { get; set; }

        public decimal ImageOpacity { get; set; }

        public bool IsExpanded { get; set; }

        public ComposableCommand DeleteSwitchCommand { get; private set; }
        #endregion
        public SwitchViewModel( Switch sw, SwitchDetailViewModel switchDetailViewModel )
        {
            this.mySwitchDetailViewModel = switchDetailViewModel;
            this.Switch = sw;
            this.manufacturer = this.Switch.Manufacturer;
            // Must be assigned before UpdateImage below, which reads this field.
            this.switchModel = this.Switch.SwitchModel;
            this.AttachCommands();
            this.UpdateImage();
            this.ImageOpacity = 1;
            this.IsExpanded = true;
        }
        /// <summary>
        /// Gets or sets the Manufacturer 
        /// </summary>
        public string Manufacturer
        {
            get
            {
                return this.manufacturer;
            }
            set
            {
                // Raises a change for Models so the list is re-queried for the new manufacturer;
                // Switch.Manufacturer changes only when a model is picked.
                this.manufacturer = value;
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Models");
            }
        }

        /// <summary>
        /// Gets or sets the SwitchModel 
        /// </summary>
        public SwitchRow SwitchModel
        {
            get
            {
                return this.switchModel;
            }
            set
            {
                // A null selection is ignored and the previous model and Switch values are kept.
                if (null != value)
                {
                    this.switchModel = value;
                    this.Switch.SwitchModel = value;
                    this.Switch.Manufacturer = this.switchModel.Manufacturer;
                    // "FC" maps to FIBER_CHANNEL; every other value, including "Ethernet", maps to
                    // ETHERNET.
                    this.Switch.Type = this.switchModel.SwitchType == "FC" ? Switch.SwitchType.FIBER_CHANNEL : Switch.SwitchType.ETHERNET;
                    this.UpdateImage();
                    ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("PortCount");
                }
            }
        }

        public IEnumerable<string> Manufacturers
        {
            get
            {
                // Only FC and Ethernet rows count; Distinct keeps one entry for a manufacturer
                // with several models.
                var vals = from s in LazyDataManagerLoader.DataManager.Switch
                           where s.SwitchType == "FC" || s.SwitchType == "Ethernet"
                           select s.Manufacturer;
                return vals.Distinct();
            }
        }

        public IEnumerable<SwitchRow> Models
        {
            get
            {
                // Reads the manufacturer field, so it reflects the last value set through
                // Manufacturer.
                return LazyDataManagerLoader.DataManager.Switch.Where(s => s.Manufacturer == manufacturer).Where(s => s.SwitchType == "FC" || s.SwitchType == "Ethernet").Select(s => s); ;
            }
        }

        public int PortCount
        {
            get
            {
                if (this.switchModel != null)
                {
                    // Any type other than "FC" takes the Ethernet count.
                    if (this.switchModel.SwitchType == "FC")
                    {
                        return this.switchModel.FCPortCount;
                    }
                    else
                    {
                        // Ethernet
                        return this.switchModel.EthPortCount;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        private void AttachCommands()
        {
            this.DeleteSwitchCommand = new ComposableCommand(new Action(this.DeleteSwitchButtonPressed));
        }

        public void DeleteSwitchButtonPressed()
        {
            // The switch is deleted first, then this view model leaves the parent collection.
            this.Switch.Delete();
            this.mySwitchDetailViewModel.SwitchViews.Remove(this);
        }

        private void UpdateImage()
        {
            string switchModelName = ((this.switchModel != null) ? this.switchModel.SDS_ModelName : null);
            // A missing model passes an empty string instead of null.
            this.Image = SwitchImages.GetSwitchImageByNameWithFallback(switchModelName ?? string.Empty);
        }
    }
}
