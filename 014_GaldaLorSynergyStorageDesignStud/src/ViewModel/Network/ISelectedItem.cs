/*
 * Contract for view models that expose a settable, untyped current selection.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public interface ISelectedItem
    {
        object SelectedItem { get; set; }
    }
}
