/*
 * Contract for switching the UI to an editor. It either takes a ready editor or builds a new model
 * part and its editor through supplied factories.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public interface INavigateToEditor
    {
        bool SwitchToEditor(IEditModelObjects editor, bool editorTargetIsNew = false, Action onFirstEdit = null);

        bool SwitchToEditorWithNew<TPart, TEditor>(Func<TPart, TEditor> makeEditor, Func<TPart> makePart = null, Action<TPart> connectPart = null)
            where TPart : BelongsToScenario, new()
            where TEditor : IEditModelObjects;
    }
}
