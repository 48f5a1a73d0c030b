// The storage systems added to the report; a selected row can be removed with the Delete key.
namespace GaldaLor.Synergy.SEA.View
{
    public partial class StorageSystemView
    {
        public StorageSystemView()
        {
            InitializeComponent();
        }
    }
}
