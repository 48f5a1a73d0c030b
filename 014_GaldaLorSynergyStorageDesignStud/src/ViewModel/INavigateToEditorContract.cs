/*
 * Abstract stub implementing INavigateToEditor, with warning 169 suppressed around it. Both
 * methods ignore their arguments and return false, and the class holds no state.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    #pragma warning disable 169
    internal abstract class INavigateToEditorContract : INavigateToEditor
    {
        public bool SwitchToEditor(IEditModelObjects editor, bool editorTargetIsNew = false, Action onFirstEdit = null)
        {
            return false;
        }

        public bool SwitchToEditorWithNew<TPart, TEditor>(Func<TPart, TEditor> makeEditor, Func<TPart> makePart = null, Action<TPart> connectPart = null)
            where TPart : BelongsToScenario, new()
            where TEditor : IEditModelObjects
        {
            return false;
        }
    }
    #pragma warning restore 169
}
