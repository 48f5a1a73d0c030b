using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{

    /// <summary>
    /// Repertoire for StorageDesignStudio main interface view.
    /// </summary>
    public partial class SDSMainView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SDSMainView"/> class.
        /// </summary>
        public SDSMainView()
        {
            // AddSystemButton is public through x:FieldModifier, so code outside this view can
            // reach it.
            InitializeComponent();
        }
    }
}
