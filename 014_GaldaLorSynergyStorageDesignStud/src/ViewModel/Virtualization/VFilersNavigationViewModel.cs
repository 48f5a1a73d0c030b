/*
 * Drives the virtual filer navigation area. It lists the scenario's storage systems that are not
 * C-mode, opens an editor for a selected IP space or virtual filer, and handles drag and drop that
 * moves virtual filers between IP spaces. The constructor captures the scenario model and builds
 * both commands. The drop command works out a target IP space from what was dropped on, then
 * reassigns the IPSpace of each dragged filer that is on the same controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.View;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using Telerik.Windows.Controls.DragDrop;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [AutoNotifyPropertyChanged]
    public class VFilersNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        private readonly ScenarioModel scenarioModel;
        private object selectedItem;

        #endregion

        #region Properties

        public ComposableCommand DragCommand { get; private set; }
        public ComposableCommand DropCommand { get; private set; }

        public IEnumerable<StorageSystem> StorageSystems
        {
            // The filter runs lazily on every read, so each enumeration reflects the scenario's
            // current systems.
            get { return scenarioModel.StorageSystems.Where(system => !system.IsCMode); }
        }

        public object SelectedItem
        {
            get { return this.selectedItem; }
            set
            {
                SwitchToEditorWindow(value);
            }
        }


        public override void SwitchToEditorWindow(object value)
        {
            // IP space is tested before virtual filer. Any other value, including null, passes
            // null to SwitchToEditor.
            if (value is IPSpace)
                SwitchToEditor(new IPSpaceDetailsViewModel(value as IPSpace), false, null);
            else if (value is VirtualFiler)
                SwitchToEditor(new VFilerDetailsViewModel(value as VirtualFiler), false, null);

            else
                SwitchToEditor(null, false, null);

            this.selectedItem = value;

            //save the current state.

            this.PreservedState = value;

        }

        #endregion

        public VFilersNavigationViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
            DragCommand = new ComposableCommand((param) => DragSystem(param));

            DropCommand = new ComposableCommand((param) => DropSystem(param));
        }

        #region Commands

        // Called when command is ended
        private void DropSystem(object param)
        {
            var newParams = param as DragDropParameter;
            var droppedItems = (newParams.DraggedItem as IEnumerable<object>).OfType<VirtualFiler>();
            IPSpace targetIPSpace = null;
            IPSpaceZeroRepresentative targetIPSpaceZero = null;
            VirtualFiler targetDefaultVFiler = null;

            // There are three kinds of target. An IP space is used as it is. A virtual filer gives
            // its own IP space, or, if it has none, is kept in targetDefaultVFiler. An
            // IPSpaceZeroRepresentative is kept in targetIPSpaceZero. Any other target leaves all
            // three null, and the drop changes nothing.
            if (newParams.DroppedItem is IPSpace)
                targetIPSpace = newParams.DroppedItem as IPSpace;
            else if (newParams.DroppedItem is VirtualFiler)
            {
                targetIPSpace = (newParams.DroppedItem as VirtualFiler).IPSpace;
                if (targetIPSpace == null)
                    targetDefaultVFiler = newParams.DroppedItem as VirtualFiler;
            }
            else if (newParams.DroppedItem is IPSpaceZeroRepresentative)
                targetIPSpaceZero = newParams.DroppedItem as IPSpaceZeroRepresentative;

            // Targets are worked out on every call, but filers change only when the status is
            // DropComplete.
            if (newParams.DragStatus == DragStatus.DropComplete && droppedItems != null)
            {
                // ToList materializes the filtered filers before any IPSpace is changed.
                droppedItems.ToList().ForEach(vfiler =>
                {
                    if (targetIPSpace != null)
                    {
                        // A return inside the lambda skips only this filer, like continue. A filer
                        // from another controller keeps its IP space while the rest still move.
                        if (targetIPSpace.Controller != vfiler.Controller)
                        {
                            return;
                        }
                        vfiler.IPSpace = targetIPSpace;
                    }
                    else if (targetIPSpaceZero != null)
                    {
                        if (targetIPSpaceZero.Controller != vfiler.Controller)
                        {
                            return;
                        }
                        // Dropping on an IPSpaceZeroRepresentative and dropping on a filer with no
                        // IP space both end with IPSpace set to null.
                        vfiler.IPSpace = null;
                    }
                    else if (targetDefaultVFiler != null)
                    {
                        if (targetDefaultVFiler.Controller != vfiler.Controller)
                        {
                            return;
                        }
                        vfiler.IPSpace = null;
                    }
                });
            }

        }

        /// <summary>
        /// This has no body, so DragCommand changes nothing, and all model changes happen in
        /// DropSystem.
        /// </summary>
        private void DragSystem(object param)
        {
        }


        public override System.Windows.Controls.UserControl CreateView()
        {
            // Create and return your user control
            return new VFilersNavigationView();
        }

        #endregion
    }
}
