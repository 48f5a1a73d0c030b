/*
 * Lets the user pick the manufacturer and model of the FC switches at a controller's site, drawing
 * choices from switch catalog rows marked as FMC-capable. The constructor builds the shared
 * catalog query and presets the manufacturer and model when all of the site's switches agree on
 * them. Setting SwitchModel inside one undo group either builds new switches and cables through
 * MetroClusterBuilder or changes the model of every existing site switch. Changes to the storage
 * system's switch collection arrive as weak events, and a delay timer turns each burst of them
 * into a single FCSwitches notification.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Data;
using SD = GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using PostSharp;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    [AutoNotifyPropertyChanged]
    public partial class FMCSwitchConfigurationViewModel : IWeakEventListener, INeedIndirectValidation
    {
        readonly IProvideUndo undoProvider;
        readonly ActionTimer switchRefreshDelayTimer;
        /// <summary>
        /// Static, so every instance shares it; it is built by the first instance's constructor as
        /// a deferred query that rereads the data manager table each time it is enumerated.
        /// </summary>
        static IEnumerable<SwitchRow> fmcSwitches;

        public SD.Controller Controller { get; private set; }
        public IEnumerable<SD.Switch> FCSwitches 
        {
            get
            {
                // Re-run on every access, so each Count() or First() below queries again; the
                // ordering by name makes First() the alphabetically first switch.
                return from s in Controller.StorageSystem.Switches
                       where s.Site == Controller.Site
                          && s.StorageSystem != null
                       orderby s.Name
                       select s;
            }
        }
 
        SwitchRow switchModel;
        public FMCSwitchConfigurationViewModel(SD.Controller controller, IProvideUndo undoProvider)
        {
            Controller = controller;
            this.undoProvider = undoProvider;
            if (fmcSwitches == null)
            {
                // The Equals check is case-sensitive, so only rows whose SupportFMC is exactly
                // "yes" pass.
                fmcSwitches = from s in LazyDataManagerLoader.DataManager.Switch
                              where s.SwitchType != "FC-Bridge"
                              where !s.IsSupportFMCNull() && s.SupportFMC.Equals("yes")
                              select s;
            }
            if (FCSwitches.Count() > 0)
            {
                // With two site switches from different manufacturers, the Distinct count is 2, so
                // the manufacturer becomes empty and Models matches only catalog rows with an
                // empty manufacturer.
                manufacturer = FCSwitches.Select(s => s.Manufacturer).Distinct().Count() == 1 ? FCSwitches.First().Manufacturer : string.Empty;
                switchModel = FCSwitches.Select(s =>
                s.SwitchModel).Distinct().Count() == 1 ? FCSwitches.First().SwitchModel : null;
            }

            // The weak listener keeps the collection from holding this view model alive;
            // notifications reach ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener(Controller.StorageSystem.Switches, this);
            switchRefreshDelayTimer = new ActionTimer(500, DelayRefreshSwitchExpires);
        }

        string manufacturer;
        public IEnumerable<string> Manufacturers
        {
            get
            {
                return fmcSwitches.Select(s => s.Manufacturer).Distinct();
            }
        }
        public IEnumerable<SD.PhysicalBlockPort> ControllerPorts 
        {
            get
            {
                return Controller.Ports.OfType<SD.PhysicalBlockPort>();
            }
        }
        public IEnumerable<SwitchRow> Models
        {
            get
            {
                // Filters on the manufacturer field, which is why the Manufacturer setter raises a
                // change for Models.
                return fmcSwitches.Where(s => s.Manufacturer == manufacturer);
            }
        }
        public string Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                // Changing the manufacturer neither clears switchModel nor alters existing
                // switches.
                Post.Cast<FMCSwitchConfigurationViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("Models");
            }
       
        }
        public SwitchRow SwitchModel
        {
            get { return switchModel; }
            set
            {
                switchModel = value;
                // Both paths run in one undo group, so a single undo reverts either the creation
                // or all model updates; a null value still opens the group but changes nothing.
                using (new UndoGroupWrapper(undoProvider, "add FC switches"))
                {
                    if (switchModel != null)
                    {
                        if (FCSwitches.Count() == 0)
                        {
                            CreateFCSwitchWithMetroCluster(value);
                        }
                        else {
                            UpdateSwitchModel(value);
                        }
                      
                    }
                }
            }
        }

        void CreateFCSwitchWithMetroCluster(SwitchRow switchModel)
        {
            var builder = new MetroClusterBuilder(Controller.StorageSystem);
            builder.WithFCSwitches(switchModel, Controller);
            // Assumes the builder placed at least one switch at the controller's site; First()
            // throws otherwise.
            var targetSwitch = Controller.StorageSystem.Switches.Where(s => s.Site == Controller.Site).First();
            var startIndex = SwitchBuilder.DeterminePortStartIndex(targetSwitch.Manufacturer);
            builder.BuildFCVICable(startIndex.ToString());
            // With start index s, a 24-port switch takes its ISL cable at s+4. An 18-port switch
            // takes it at s+6, since 18 % 4 is 2 and 18 % 6 is 0. Port counts matching neither
            // rule get no ISL cable.
            if (targetSwitch.Ports.Count % 4 == 0)
                builder.BuildISLCable((startIndex + 4).ToString());
            else if (targetSwitch.Ports.Count % 6 == 0)
                builder.BuildISLCable((startIndex + 6).ToString());

        }

        void UpdateSwitchModel(SwitchRow switchModel)
        {
            foreach (SD.Switch sw in FCSwitches)
            {
                var mapping = new UpdateSwitchModel(sw);
                mapping.Update(switchModel);
            }
        }
        void DelayRefreshSwitchExpires()
        {
            Post.Cast<FMCSwitchConfigurationViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("FCSwitches");
        }

        #region IWeakEventListener Members

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (Controller != null && Controller.StorageSystem != null)
            {
                if (object.ReferenceEquals(sender, Controller.StorageSystem.Switches))
                {
                    //FCSwitches uses just one notification and no individual OnSwitchExpired for each individual added/removed switch.
                    this.switchRefreshDelayTimer.Start();
                }
                else if (object.ReferenceEquals(sender, Controller.Ports))
                {
                    Post.Cast<FMCSwitchConfigurationViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("ControllerPorts");
                }
            }
            // Always reports the event as handled, including for senders it ignores.
            return true;
        }

        #endregion
       
        void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            // Validation of SwitchModel is redirected to the SwitchModel property of the first
            // site switch, but only when at least one such switch exists.
            if (propertyName == "SwitchModel" && FCSwitches.Count() > 0)
            {
                targetChanger.SetNewTarget(FCSwitches.First(), "SwitchModel");
            }
        }
    }
}
