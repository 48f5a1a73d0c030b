using System.Windows.Controls;

namespace GaldaLor.Synergy.Importer.View
{
    /// <summary>
    /// Interaction logic for ImporterView.xaml
    /// </summary>
    public partial class ImporterView : UserControl
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the ImporterView class.
        /// </summary>
        public ImporterView()
        {
            // Creating the nested bars and SystemsView runs each child's own InitializeComponent
            // first.
            this.InitializeComponent();
        }
        #endregion
    }
}
