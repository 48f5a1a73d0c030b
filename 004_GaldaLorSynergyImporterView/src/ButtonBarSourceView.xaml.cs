namespace GaldaLor.Synergy.Importer.View
{
    using System.Windows.Controls;
    using System.Windows.Resources;
    /// <summary>
    /// Interaction logic for ButtonBarSourceView.xaml
    /// </summary>
    public partial class ButtonBarSourceView : UserControl
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the ButtonBarSourceView class.
        /// </summary>
        public ButtonBarSourceView()
        {
            // Loads the XAML and assigns the five public button fields, which stay null until this
            // returns.
            this.InitializeComponent();
        }
        #endregion
    }
}
