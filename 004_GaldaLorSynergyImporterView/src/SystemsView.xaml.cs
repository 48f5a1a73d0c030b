namespace GaldaLor.Synergy.Importer.View
{
    using System.Windows.Controls;
    
    /// <summary>
    /// Interaction logic for SystemsView.xaml
    /// </summary>
    public partial class SystemsView : UserControl
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the SystemsView class.
        /// </summary>
        public SystemsView()
        {
            // SystemsGrid is null until this call, so callers bind it only afterwards.
            this.InitializeComponent();
        }
        #endregion
    }
}
