using System;using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for SDSHomeWelcomeView.xaml.
    /// </summary>
    public partial class SDSHomeWelcomeView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SDSHomeWelcomeView"/> class.
        /// </summary>
        public SDSHomeWelcomeView()
        {
            // Builds the three welcome text blocks declared in the XAML; nothing else is set up.
            InitializeComponent();
        }
    }
}
