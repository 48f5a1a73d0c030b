/*
 * Abstract stub implementing IFindEditors, with warning 169 suppressed around it. Contains returns
 * false and CreateEditorFor returns null whatever the input, and the class holds no state.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation
{
    #pragma warning disable 169
    internal abstract class IFindEditorsContract : IFindEditors
    {
        public bool Contains(BelongsToScenario modelPart, params string[] keys)
        {
            return false;
        }
        public IEditModelObjects CreateEditorFor(BelongsToScenario modelPart, params string[] keys)
        {
            return null;
        }
    }
    #pragma warning restore 169
}
