namespace GaldaLor.Synergy.Importer.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ButtonBarDestinationView.xaml
    /// </summary>
    public partial class ButtonBarDestinationView : UserControl
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the ButtonBarDestinationView class.
        /// </summary>
        public ButtonBarDestinationView()
        {
            // Assigns pbProgress and the three public buttons here; the Error label is never
            // exposed outside.
            this.InitializeComponent();
        }

        #endregion
    }
}
