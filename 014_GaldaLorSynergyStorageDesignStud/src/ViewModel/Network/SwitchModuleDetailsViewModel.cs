/*
 * Edits a single switch module card. It exposes the card, the model names of all switch modules
 * from the data manager, and the card's Description. Setting Description changes the card and
 * rebuilds its ports as one undoable step. A weak listener on the card's Description change raises
 * this view model's own notification, so bindings refresh whether the edit came from here or from
 * elsewhere.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Switch = GaldaLor.Synergy.Model.Things.Switch;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class SwitchModuleDetailsViewModel : NetworkViewModelBase, IWeakEventListener
    {
        /// <summary>
        /// Used only by the Description setter to group the description change and the port rebuild
        /// into one undo entry.
        /// </summary>
        private readonly IProvideUndo undoProvider;
        private ObservableCollection<string> switchModules;
        public ObservableCollection<string> SwitchModules
        {
            get { return switchModules; }
            private set { switchModules = value; }
        }

        private Card switchModule;
        public Card SwitchModule
        {
            get { return switchModule; }
            private set { switchModule = value; }
        }


        public SwitchModuleDetailsViewModel(Card switchModule, IProvideUndo undoProvider)
        {
            ObjectTitle = "Switch Module Details";
            this.undoProvider = undoProvider;
            EditingObject = SwitchModule = switchModule;

            //Get the switch module Description
            SwitchModules = new ObservableCollection<string>();
            // The list is filled once during construction, so later changes in the data manager do
            // not show up here.
            GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager.SwitchModule.ToList().ForEach(
                s => SwitchModules.Add(s.SDS_ModelName));

            // This is a weak subscription to Description changes only, so the card does not keep
            // this view model alive.
            PropertyChangedEventManager.AddListener(SwitchModule, this, "Description");
            
        }

        public override UserControl CreateView()
        {
            return new GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network.SwitchModuleDetailsView();
        }

        public string Description
        {
            get { return SwitchModule.Description; }
            set {
                // Because both steps run inside this group, one undo restores the old description
                // and the old ports together.
                using (new UndoGroupWrapper(undoProvider, "Add ports to switch module"))
                {
                    SwitchModule.Description = value;
                    SetSwitchModulePort();
                }
            }
        }


        #region Switch Logic

        private void SetSwitchModulePort()
        {
            // Ports are rebuilt only for a card attached to a controller. The cast requires that
            // controller to be a Switch, otherwise it throws.
            if (SwitchModule.Controller != null)
            {
                SwitchBuilder builder = new SwitchBuilder((Switch)SwitchModule.Controller);
                builder.AddPortToSwitchModule(SwitchModule);
            }
        }

        #endregion


         #region IWeakEventListener Members

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Events that EventCanBeIgnored filters out are dropped. The method returns true in
            // every case, which tells the event manager the event was handled.
            if (sender is Card && e is PropertyChangedEventArgs &&
                !ExtendsEventArgs.EventCanBeIgnored(e))
                OnPropertyChanged("Description");
            return true;
        }
        #endregion
    }
}
