// The customer name the report is made for; storage systems can be added once it is filled.
namespace GaldaLor.Synergy.SEA.View
{
    public partial class CustomerInformationView
    {
        public CustomerInformationView()
        {
            InitializeComponent();
        }
    }
}
