using System.Windows.Controls;

namespace GaldaLor.Synergy.Importer.View
{
    /// <summary>
    /// Interaction logic for ImportedSystemsView.xaml
    /// </summary>
    public partial class ImportedSystemsView : UserControl
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the ImportedSystemsView class.
        /// </summary>
        public ImportedSystemsView()
        {
            // Assigns SavedSystemGrid, pbProgress and LoadImportedSystemButton, so wiring must
            // follow construction.
            this.InitializeComponent();
        }

        #endregion
    }
}
