/*
 * Thin-provisioning settings for a use case: the expected free space as a percentage, whether that
 * free space is thin provisioned, and what share of it. Each setter raises this class's own
 * PropertyChanged event. The same file holds ProvisioningOptionsConverter, which lets the property
 * grid expand an options object while showing no summary text for it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class UseCaseThinProvOptions : CustomRangeAttributeObject, INotifyPropertyChanged
    {
        /// <summary>
        /// When we're thin provisioning, should we thin provision the free space?
        /// </summary>
        private bool galdaLor_UseThinProvisioning = true;

        /// <summary>
        /// Percent of the LUN or volume expected to stay free, default 20; the thin-provisioned
        /// share below is a percent of this free space, default 80, not of total capacity.
        /// </summary>
        private decimal expectedFreeSpace = 20; // as a percent

        /// <summary>
        /// When we're thin provisioning, how much space should we thin provision (as a percentage of free space)?
        /// </summary>
        private decimal galdaLor_FreeSpaceProportionToThinProvision = 80; // as a percent of the free space

        /// <summary>
        /// Declared with new, so code that holds this class's type subscribes to the event the
        /// setters raise. NonSerialized keeps subscribers out of serialized copies.
        /// </summary>
        [field: NonSerialized]
        public new event PropertyChangedEventHandler PropertyChanged;

        [Category ( "Thin Provisioning" )]
        [Description ( "How much free space we expect in SAN LUNs or NAS volumes." )]
        [CustomRange ( "0", "100" )]
        [DisplayName ( "Expected free space (Percent)" )]
        [Browsable ( true )]
        [ReadOnly ( false )]
        [Bindable ( true )]
        [DesignOnly ( false )]
        public decimal ExpectedFreeSpace_Pct
        {
            get {
                return expectedFreeSpace;
            }
            set {
                expectedFreeSpace = value;
                OnPropertyChanged ( "ExpectedFreeSpace_Pct" );
            }
        }

        /// <summary>
        /// A plain on/off flag with no range, defaulting to true.
        /// </summary>
        [Browsable ( true )]
        [Category ( "Thin Provisioning" )]
        [DisplayName ( "Enable thin provisioning for GaldaLor" )]
        [Bindable ( true )]
        [Description ( "Should the GaldaLor solution thin-provision the free space?" )]
        [ReadOnly ( false )]
        [DesignOnly ( false )]
        public bool GaldaLor_UseThinProvisioning
        {
            get {
                return galdaLor_UseThinProvisioning;
            }
            set {
                galdaLor_UseThinProvisioning = value;
                OnPropertyChanged ( "GaldaLor_UseThinProvisioning" );
            }
        }

        [ReadOnly ( false )]
        [Browsable ( true )]
        [Bindable ( true )]
        [CustomRange ( "0", "100" )]
        [DisplayName ( "Proportion of free space to thin-provision (Percent)" )]
        [Category ( "Thin Provisioning" )]
        [DesignOnly ( false )]
        [Description ( "How much of the free space should GaldaLor thin-provision?" )]
        public decimal GaldaLor_FreeSpaceProportionToThinProvision
        {
            get {
                return galdaLor_FreeSpaceProportionToThinProvision;
            }
            set {
                galdaLor_FreeSpaceProportionToThinProvision = value;
                OnPropertyChanged ( "GaldaLor_FreeSpaceProportionToThinProvision" );
            }
        }

        protected void OnPropertyChanged ( string name )
        {
            if ( PropertyChanged != null ) {
                PropertyChanged ( this, new PropertyChangedEventArgs ( name ) );
            }
        }
    }

    /// <summary>
    /// ExpandableObjectConverter lets the grid open the options into their own properties.
    /// Returning an empty string for text conversion leaves the collapsed row's value cell blank
    /// instead of showing the type name. Because the class is internal, only attributes inside this
    /// assembly can apply it.
    /// </summary>
    internal class ProvisioningOptionsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo ( ITypeDescriptorContext context, CultureInfo culture, object value, Type destType )
        {
            if ( destType == typeof ( string ) ) {
                return string.Empty;
            }
            else {
                return base.ConvertTo ( context, culture, value, destType );
            }
        }
    }
}
