using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class SwitchDetailViewModel : IHaveOnPropertyChangedMethod
    {
        public ScenarioModel Model { get; private set; }
      
        public ObservableCollection<SwitchViewModel> SwitchViews { get; private set; }

        public ComposableCommand AddSwitchCommand { get; private set; }

        public ComposableCommand ExpandCollapseAllSwitches { get; private set; }

        public SwitchDetailViewModel(ScenarioModel model)
        {
            Model = model;

            // A scenario with no switch list gets an empty collection, so the view always has a
            // collection to bind to.
            if (Model.Switches != null)
            {
                SwitchViews = new ObservableCollection<SwitchViewModel>(WrapSwitchViewModelEnumerable(Model.Switches));
            }
            else
            {
                SwitchViews = new ObservableCollection<SwitchViewModel>();
            }

            AttachCommands();
        }

        /// <summary>
        /// Create an enumerable of switch view models from the given switches.
        /// </summary>
        /// <returns>Enumerable of view model switches.</returns>
        IEnumerable<SwitchViewModel> WrapSwitchViewModelEnumerable(IEnumerable<Switch> switches)
        {
            // The switch sequence is enumerated once, when the ObservableCollection copies it, and
            // each item is wrapped with this screen model as its parent.
            return new SwitchViewModel[] { }.Concat(switches.Select(sw => new SwitchViewModel(sw, this)));
        }

        void AttachCommands()
        {
            // The Add Switch button functionality. 
            AddSwitchCommand = new ComposableCommand(AddSwitchButtonPressed);

            // The Expand / Collapse All Switches button functionality. 
            ExpandCollapseAllSwitches = new ComposableCommand(ExpandCollapseSwitches);
        }

        /// <summary>
        /// Event handler that is invoked when the Add Switch button is pressed. Creates a new switch model belonging to
        /// the scenario model before creating a new switch view model and adding that to the collection.
        /// </summary>
        void AddSwitchButtonPressed()
        {
            // Create a new switch model and view model.
            Switch newModelInstance = new Switch { Model = Model, Type = Switch.SwitchType.FIBER_CHANNEL, Name = string.Format("switch{0}", Model.Switches.Count + 1) };
            // The name above counts the scenario's existing switches, so three switches give
            // "switch4"; Model.Switches must not be null here.
            SwitchViewModel newViewModelInstance = new SwitchViewModel(newModelInstance, this);

            // Add a new switch view model to our collection of view models.
            this.SwitchViews.Add(newViewModelInstance);
        }

        /// <summary>
        /// When the Expand All Switches button is pressed, then tell the switch to expand/collapse itself.
        /// </summary>
        void ExpandCollapseSwitches(object isExpandAll)
        {
            // The panels are walked over a copy of the collection.
            SwitchViews.ToList().ForEach(sv =>
            {
                // Only the string "true" expands the panels; any other value collapses them,
                // including a boxed bool true, and a null parameter throws.
                sv.IsExpanded = isExpandAll.Equals("true") ? true : false;
                // The change notice is raised here by hand so the bound switch panels pick up the
                // new state.
                sv.OnPropertyChanged("IsExpanded");
            });
        }
    }
}
