using System.Windows.Controls;

namespace GaldaLor.Synergy.Importer.View
{
    /// <summary>
    /// Interaction logic for ImportedSystemsInputView.xaml
    /// </summary>
    public partial class ImportedSystemsInputView : UserControl
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the ImportedSystemsInputView class.
        /// </summary>
        public ImportedSystemsInputView()
        {
            // QueryName and SaveQueryButton are null until this runs; Error remains a private
            // field.
            this.InitializeComponent();
        }

        #endregion
    }
}
