/*
 * This navigation view model serves the switch tree. It exposes the scenario's switches, and when
 * a tree item is picked, SwitchToEditorWindow opens the matching editor. The choice depends on the
 * item's type: switch details for a Switch, module details or a blank form for a Card depending on
 * its slot, and port details for a PhysicalPortBase. The item is then stored as the selection and
 * as PreservedState.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using Switch = GaldaLor.Synergy.Model.Things.Switch;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class SwitchesViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// This field and ScenarioModel are set to the same scenario in the constructor. The field
        /// supplies the undo provider and the model for the editors.
        /// </summary>
        private GaldaLor.Synergy.Model.Things.ScenarioModel scenarioModel;

        private INotifiableCollection<Switch> switches;
        public INotifiableCollection<Switch> Switches
        {
            get { return switches; }
            set { switches = value; }
        }

        public SwitchesViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
            Switches = scenarioModel.Switches;
            ScenarioModel = scenarioModel;
        }

        private object selectedItem;
        /// <summary>
        /// The setter only stores the value. SwitchToEditorWindow writes the backing field
        /// directly.
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
            }
        }

        public override void SwitchToEditorWindow(object value)
        {
            // Whenever we select a new tree item we need to get a new instance 
            // to the appropriate demand item and create a new instance of the 
            // deamnd screen.

            if (value == null)
            {
                // Blank form
                SwitchToEditor(null, false);
            }

            // The type checks are separate ifs. A null value opens the blank form, matches none of
            // the later checks, and still gets recorded below.
            if (value is Switch)
            {
                Switch item = value as Switch;
                SwitchToEditor(new SwitchDetailsViewModel(item, scenarioModel.UndoProvider), false);
            }

            if (value is Card)
            {
                Card item = value as Card;

                // A slot above zero opens the module editor with the undo provider from the card's
                // own model, which must be a ScenarioModel for the cast to work. Slot 0, the
                // controller, gets a blank form.
                if (item.Slot > 0)
                {
                    // Switch Module
                    SwitchToEditor(new SwitchModuleDetailsViewModel(item, ((GaldaLor.Synergy.Model.Things.ScenarioModel)item.Model).UndoProvider), false);
                }
                else
                {
                    // Controller Module
                    SwitchToEditor(null, false);
                }
            }

            if (value is PhysicalPortBase)
            {
                var item = value as PhysicalPortBase;
                SwitchToEditor(new SwitchPortDetailsViewModel(item, scenarioModel), false);

            }

            // This runs for every value, including null and types no check matched, so
            // PreservedState always follows the last click.
            selectedItem = value;
            // Remember what was saved. Make sure we are not loosing the 
            // new information.
            PreservedState = value;
        }

        private GaldaLor.Synergy.Model.Things.ScenarioModel scenarioModel1;
        public GaldaLor.Synergy.Model.Things.ScenarioModel ScenarioModel
        {
            get { return scenarioModel1; }
            set { scenarioModel1 = value; }
        }

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network.SwitchesView();
        }
    }
}
