namespace GaldaLor.Synergy.Importer.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SearchASUPView.xaml
    /// </summary>
    public partial class SearchASUPView : UserControl
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the SearchASUPView class.
        /// </summary>
        public SearchASUPView()
        {
            // Assigns the search boxes, grid and buttons; MultipleSearch stays private to this
            // view.
            this.InitializeComponent();
        }

        #endregion
    }
}
