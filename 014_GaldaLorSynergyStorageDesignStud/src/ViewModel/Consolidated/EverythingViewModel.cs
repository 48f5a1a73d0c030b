/*
 * Exposes a scenario's storage systems to the consolidated editor, reading them from the held
 * model on each access and handing the editor base a new EverythingView whenever it asks.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Consolidated;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Consolidated
{
    [AutoNotifyPropertyChanged]
    public class EverythingViewModel : EditorViewModelBase
    {
        private readonly ScenarioModel model;

        public EverythingViewModel(ScenarioModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Nothing is cached here; each get goes back to the model.
        /// </summary>
        public IEnumerable<StorageSystem> StorageSystems { get { return model.StorageSystems; } }

        public override System.Windows.Controls.UserControl CreateView()
        {
            // A new view instance is built per call and not kept by this class.
            return new EverythingView();
        }
    }
}
