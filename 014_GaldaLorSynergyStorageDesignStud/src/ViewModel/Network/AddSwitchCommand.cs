/*
 * Creates a standard switch in the scenario model and opens it in a SwitchDetailsViewModel that
 * uses the model's undo provider. The factory names the switch from the current switch count.
 * ConnectPart, passed as the third argument, resets the type and the rack placement.
 */
using System;
using System.Windows;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddSwitchCommand : CommandWithUndoSupport
    {

        #region ==================== Methods ==================== 

        #region ICommand

        public override bool CanExecute(object parameter)
        {
            return Navigator != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var scenarioModel = parameter as ScenarioModel;
            // The factory lambda captures count and increments it before use, so with two existing
            // switches the new one is named "switch3".
            int count = scenarioModel.Switches.Count;
            Navigator.SwitchToEditorWithNew(
                (swtch) => new SwitchDetailsViewModel(swtch, scenarioModel.UndoProvider),
                () =>
                {
                    var sw = new Switch() { Model = scenarioModel };
                    sw.Type = Switch.SwitchType.ETHERNET;
                    sw.Name = string.Format("switch{0}", ++count);
                    return sw;
                },
                (swtch) => ConnectPart(swtch));

        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create switch";
        }

        /// <summary>
        /// Sets rack number and position to 0 and restates the Standard type the factory already
        /// assigned.
        /// </summary>
        private void ConnectPart(Switch swtch)
        {
            swtch.Type = Switch.SwitchType.ETHERNET;
            swtch.RackNumber = 0;
            swtch.PositionInRack = 0;
        }

        #endregion

        #endregion

    }
}
