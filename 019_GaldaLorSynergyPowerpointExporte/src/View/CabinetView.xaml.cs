namespace GaldaLor.Synergy.PowerpointExporter.View
{
    using GaldaLor.Synergy.Resources;

    /// <summary>
    /// Interaction logic for CabinetView.xaml
    /// </summary>
    public partial class CabinetView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CabinetView" /> class.
        /// </summary>
        public CabinetView()
        {
            // Loads the XAML, creating CabinetTableEnable and radCabinetGrid. It must run before
            // either is used.
            this.InitializeComponent();
        }
    }
}
