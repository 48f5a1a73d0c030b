/*
 * Exposes a scenario model to the network mapping view: the controllers of all its storage
 * systems, its hosts and its undo provider, plus the view it creates. The commands built in the
 * other part of this class read UndoProvider, so the constructor sets the model before building
 * them.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public partial class NetworkMappingViewModel : NetworkViewModelBase
    {
        #region Initialization

        #region Command Properties

        [AutoNotifyPropertyChanged]
        public Telerik.Windows.Controls.DelegateCommand UnMapPortCommand { get; set; }

        #endregion //Command Properties

        #endregion //Initialization
        
        #region Properties
        [AutoNotifyPropertyChanged]
        public ScenarioModel Model { get; private set; }
        #endregion //Properties
        #region Constructors

        public NetworkMappingViewModel(ScenarioModel model)
            : base()
        {

            ObjectTitle = "Network Mapping Details";
            // This must come before AttachCommands, because building the unmap command reads
            // UndoProvider, which dereferences Model.
            this.Model = model;

            AttachCommands();
        }

        #endregion

        #region Methods

        public override UserControl CreateView()
        {
            return new NetworkMappingView();
        }

        public IProvideUndo UndoProvider
        {
            get
            {
                return Model.UndoProvider;
            }
        }

        public IEnumerable<Controller> Controllers
        {
            get
            {
                // Flattens the controllers of each storage system in system order; for example,
                // systems with 2 and 3 controllers give 5. The query runs again on each
                // enumeration, so it reflects later changes to the model.
                return Model.StorageSystems.SelectMany(system => system.Controllers).AsEnumerable<Controller>();
            }
        }

        public IEnumerable<Host> Hosts
        {
            get
            {
                return Model.Hosts;
            }
        }

        #endregion

    }
}
