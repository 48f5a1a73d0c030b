// The energy costs the report is worked out with.
namespace GaldaLor.Synergy.SEA.View
{
    public partial class ReportOptionsView
    {
        public ReportOptionsView()
        {
            InitializeComponent();
        }
    }
}
