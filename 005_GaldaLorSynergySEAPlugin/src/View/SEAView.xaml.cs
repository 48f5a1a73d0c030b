// The Storage Efficiency Analyzer screen: customer information, report options, the storage system grid and the button bar, wired by SEABehaviorFactory.
namespace GaldaLor.Synergy.SEA.View
{
    public partial class SEAView
    {
        public SEAView()
        {
            InitializeComponent();
        }
    }
}
