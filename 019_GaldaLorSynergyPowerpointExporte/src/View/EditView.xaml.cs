namespace GaldaLor.Synergy.PowerpointExporter.View {
    /// <summary>
    /// Interaction logic for EditView.xaml
    /// </summary>
    public partial class EditView {
        /// <summary>
        /// Builds the controls declared in EditView.xaml; the named TextBox2 field exists only
        /// after this runs.
        /// </summary>
        public EditView() {
            InitializeComponent();
        }
    }
}
