/*
 * The tab indexes of the LUN editor that LunDetailsView names (LunEditorTabs.VolumeAndLun and
 * .Mapping); the original code names the enum but does not hold it. Its order is the tab order.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public partial class LunDetailsViewModel
    {
        public enum LunEditorTabs
        {
            VolumeAndLun,
            Mapping
        }
    }
}
