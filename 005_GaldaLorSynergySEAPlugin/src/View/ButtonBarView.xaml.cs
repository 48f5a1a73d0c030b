// Generate Report, enabled once storage systems are added.
namespace GaldaLor.Synergy.SEA.View
{
    public partial class ButtonBarView
    {
        public ButtonBarView()
        {
            InitializeComponent();
        }
    }
}
