/*
 * Supplies the navigator pane for the global namespace view and builds its view. It keeps the
 * scenario model taken from the parent navigation object. Setting a selection opens a details
 * editor only when the selection is a VServer, and remembers that selection in PreservedState.
 * That stored value is the fallback when a selection from elsewhere cannot be converted.
 */
using System.Windows;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.GlobalNamespace;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace
{
    [AlsoNotifyForDerivedProperties]
    public class GlobalNamespaceNavigatorViewModel : BaseNavigationViewModel
    {
        private readonly ScenarioModel scenarioModel;
        private readonly IControlOverallNavigation parentViewModel;
        private object selectedItem = null;

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new GlobalNamespaceNavigatorView();
        }

        public ScenarioModel Model { get { return scenarioModel; } }
        /// <summary>
        /// The setter never assigns the field directly; it goes through SwitchToEditorWindow, which
        /// updates the editor and then stores the value.
        /// </summary>
        public object SelectedItem { get { return selectedItem; } set { SwitchToEditorWindow(value); } }

        public override void SwitchToEditorWindow(object value)
        {
            var vs = value as VServer;
            // Only a VServer gets a details editor; any other value, including null or a cluster,
            // passes a null editor.
            if (vs != null)
                SwitchToEditor(new GlobalNamespaceDetailsViewModel(vs, UndoProvider), false, null);
            else
                SwitchToEditor(null, false, null);
            // The value is kept in PreservedState too, so ConvertToApplicableSelection can return
            // it when a foreign selection converts to null.
            selectedItem = value;
            PreservedState = value;
        }

        public GlobalNamespaceNavigatorViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
            this.parentViewModel = parentViewModel;
        }

        public override object ConvertToApplicableSelection(object foreign)
        {
            return NavigationSelectionConverter.ConvertToClusterOrVServer(foreign) ?? PreservedState;
        }
    }
}
