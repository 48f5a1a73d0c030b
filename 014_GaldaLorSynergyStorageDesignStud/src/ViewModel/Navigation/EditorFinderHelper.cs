/*
 * Extension on SDSMainViewModel that switches to an editor and returns SwitchToEditor's result. It
 * first asks the editor to open its UI context when CheckAppropriateUIContext reports that context
 * is missing.
 */
using System;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation
{
    public static class EditorFinderHelper
    {
        public static bool SwitchToFoundEditor(this SDSMainViewModel sds, IEditModelObjects editor, bool editorTargetIsNew = false, Action onFirstEdit = null)
        {
            if(!editor.CheckAppropriateUIContext(sds))
                editor.OpenAppropriateUIContext(sds);
            return sds.SwitchToEditor(editor);
        }
    }
}
