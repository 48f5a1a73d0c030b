/*
 * Holds the cost and sizing settings a user edits in a property grid, and reports every edit
 * through PropertyChanged. The currency decides which cost basis supplies the default power and
 * floor-space prices. The constructor starts from the dollar basis. Changing Currency swaps the
 * basis and overwrites both prices with its defaults, so custom prices must be set after the
 * currency. Rack, cooling-overhead and OS-version values are stored exactly as given, with no
 * range checks.
 */
using System;
using System.ComponentModel;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class SolutionOptions:INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies the default prices for the current currency; only the constructor and the
        /// Currency setter replace it.
        /// </summary>
        private ICostBasis costBasis;
        /// <summary>
        /// The event's backing field is left out of serialization so subscribers are not pulled
        /// into the serialized graph; after deserialization it is null until listeners attach
        /// again.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private CostCurrency currency;
        [Browsable(false)]
        public ICostBasis CostBasis { get { return costBasis; } }
        /// <summary>
        /// The power and floor-space starting values are overwritten in the constructor by the
        /// dollar basis defaults, so editing these two initializers has no visible effect.
        /// </summary>
        private decimal costOfPower_perKwH = 0.1013m;
        private decimal costOfFloorSpace_perSquareMetre_perMonth = 16.67m;
        private decimal floorSpacePerRack =6;
        private decimal rackUnitPerRack = 42;
        private decimal powerUsageEffectiveness = 2.0m;
        private string dataONTAPVersion = "Auto";
        public SolutionOptions()
        {
            costBasis = new DollarCostBasis();
            currency = costBasis.Currency;
            costOfFloorSpace_perSquareMetre_perMonth = costBasis.DefaultCostOfFloorSpace_perSquareMetre_perMonth;
            costOfPower_perKwH = costBasis.DefaultCostOfPower_perKwH;
            // Replaces the "Auto" initial value with the effective release version reported by a
            // new PlatformModelRequest; no listener can be attached yet, so the change event
            // reaches nobody.
            this.DataONTAPVersion = new PlatformModelRequest().EffectiveRelease.Version;
        }
        [GaldaLorDescription("Description_Currency"), GaldaLorDisplayName("DisplayName_Currency"), Browsable(true), Bindable(true), DesignOnly(false), ReadOnly(false), Category("Currency")]
        public CostCurrency Currency 
        { 
            get { return currency; }
            set
            {
                // Reassigning the same currency is ignored, so user-entered prices survive it.
                if (currency != value)
                {
                    currency = value;
                    // Only these two values swap the basis; for any other currency the previous
                    // basis stays and its defaults are reapplied below.
                    if (value == CostCurrency.USD) costBasis = new DollarCostBasis();
                    else if (value == CostCurrency.EUR) costBasis = new EuroCostBasis();
                    // Both prices are reset even if the user had changed them, and only the
                    // Currency name is raised, so listeners bound to the price properties get no
                    // separate notice.
                    costOfFloorSpace_perSquareMetre_perMonth = costBasis.DefaultCostOfFloorSpace_perSquareMetre_perMonth;
                    costOfPower_perKwH = costBasis.DefaultCostOfPower_perKwH;
                    OnPropertyChanged("Currency");
                }                
            }
        }
        [GaldaLorDescription("Description_Power"), GaldaLorDisplayName("DisplayName_Power"), Browsable(true), Bindable(true), DesignOnly(false), ReadOnly(false), Category("Power")]
        public decimal CostOfPower_perKwH
        {
            get { return costOfPower_perKwH; }
            set
            {
                // Every assignment raises the event, even when the value is unchanged; zero and
                // negative values are accepted as they are.
                costOfPower_perKwH = value;
                OnPropertyChanged("CostOfPower_perKwH");
            }
        }
        [GaldaLorDescription("Description_FloorSpacePersquaremetre"), GaldaLorDisplayName("DisplayName_FloorSpacePerSquareMetre"), Browsable(true), Bindable(true), DesignOnly(false), ReadOnly(false), Category("Floor Space")]
        public decimal CostOfFloorSpace_perSquareMetre_perMonth
        {
            get { return costOfFloorSpace_perSquareMetre_perMonth; }
            set
            {
                costOfFloorSpace_perSquareMetre_perMonth = value;
                OnPropertyChanged("CostOfFloorSpace_perSquareMetre_perMonth");
            }
        }
        [GaldaLorDescription("Description_FloorSpacePerRack"), GaldaLorDisplayName("DisplayName_FloorSpacePerRack"), Browsable(true), Bindable(true), DesignOnly(false), ReadOnly(false), Category("Floor Space")]
        public decimal FloorSpacePerRack
        {
            get { return floorSpacePerRack; }
            set
            {
               floorSpacePerRack = value;
               OnPropertyChanged("FloorSpacePerRack");
            }
        }
        [GaldaLorDescription("Description_RUPerRack"), GaldaLorDisplayName("DisplayName_RUPerRack"), Browsable(true), Bindable(true), DesignOnly(false), ReadOnly(false), Category("Floor Space")]
        public decimal RackUnitPerRack
        {
            get { return rackUnitPerRack; }
            set
            {
                rackUnitPerRack = value;
                OnPropertyChanged("RackUnitPerRack");
            }
        }
        [GaldaLorDescription("Description_PUE"), GaldaLorDisplayName("DisplayName_PUE"), Browsable(true), Bindable(true), DesignOnly(false), ReadOnly(false), Category("Power")]
        public decimal PowerUsageEffectiveness
        {
            get { return powerUsageEffectiveness; }
            set
            {
                powerUsageEffectiveness = value;
                OnPropertyChanged("PowerUsageEffectiveness");
            }
        }
        [GaldaLorDescription("Description_ONTAPVersion"), GaldaLorDisplayName("DisplayName_ONTAPVersion"), Browsable(true), Bindable(true), DesignOnly(false), ReadOnly(false), Category("ONTAP Version"), TypeConverter(typeof(StringTypeConverter))]
        public string DataONTAPVersion 
        {
            get { return dataONTAPVersion; }
            set 
            {
                dataONTAPVersion = value;
                OnPropertyChanged("DataONTAPVersion");
            }
        }
        protected void OnPropertyChanged(string name)
        {
            // PropertyChanged is null when nobody has subscribed, including right after
            // deserialization, so raising it without this check would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

 

    }
}
