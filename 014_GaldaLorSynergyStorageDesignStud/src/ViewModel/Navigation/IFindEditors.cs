/*
 * Contract for checking whether an editor exists for a model part and key set, and for creating
 * that editor.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation
{
    public interface IFindEditors
   {
      bool Contains(BelongsToScenario modelPart, params string[] keys);
      IEditModelObjects CreateEditorFor(BelongsToScenario modelPart, params string[] keys);
   }
}
