/*
 * The LIF failover groups tab of the LIF navigation page. Like HomePortMappingViewModel it shows
 * the scenario's clusters and mirrors its selection to the containing page; the page itself is a
 * placeholder (BlankWelcomeView), as the other unfinished SDS pages are.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class LIFFailoverGroupsViewModel : BaseNavigationViewModel
    {
        private readonly ScenarioModel scenarioModel;
        private readonly ISelectedItem containerViewModel;
        private object selectedItem;

        public LIFFailoverGroupsViewModel(IControlOverallNavigation parentViewModel, ISelectedItem baseContainerViewModel)
            : base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
            containerViewModel = baseContainerViewModel;
        }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                containerViewModel.SelectedItem = value;
            }
        }

        public IEnumerable<Cluster> Clusters
        {
            get { return scenarioModel.Clusters; }
        }

        public override UserControl CreateView()
        {
            return new BlankWelcomeView();
        }
    }
}
