/*
 * Builds the drag, drop and unmap commands for the network mapping view model. Dropping hands the
 * payload to PortMappingHelper.BuildCable to create a cable. The unmap command wraps one
 * UnMapPortCommand object whose undo provider comes from the scenario model.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System.Windows;
using System.Windows.Controls;
using System;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public partial class NetworkMappingViewModel : NetworkViewModelBase
    {
        [AutoNotifyPropertyChanged]
        public GaldaLor.Synergy.Core.ViewModelSupport.ComposableCommand DragCommand { get; set; }

        [AutoNotifyPropertyChanged]
        public GaldaLor.Synergy.Core.ViewModelSupport.ComposableCommand DropCommand { get; set; }

        #region Command Methods

        private void AttachCommands()
        {
            DragCommand = new ComposableCommand((Action<object>)((param) =>
            {
                return;    
            }));
            DropCommand = new ComposableCommand((Action<object>)((param) => {
                Drop(param);
            }));
            // Unmapping runs through UnMapPortCommand, in one undo group on the scenario's provider.
            var unMapPort = new UnMapPortCommand { UndoProvider = UndoProvider };
            // UndoProvider is read once here, so Model must already be set when AttachCommands
            // runs. The same UnMapPortCommand instance serves both Execute and CanExecute.
            UnMapPortCommand = new Telerik.Windows.Controls.DelegateCommand(unMapPort.Execute, unMapPort.CanExecute);
        }

        void Drop(object param)
        {
            // The as cast gives null for any other parameter type, and that null is passed on to
            // BuildCable unchanged.
            var annotation = param as DragDropParameter;
           PortMappingHelper.BuildCable(annotation);
        }

        

        #endregion
    }
}
