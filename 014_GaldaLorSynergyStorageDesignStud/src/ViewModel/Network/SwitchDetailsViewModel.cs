/*
 * A view model that edits one switch's type, manufacturer and model through cascading pick lists.
 * The type and manufacturer chosen here are kept in fields and never written to the switch; they
 * only filter the Manufacturers and Models lists. Choosing a model is the step that changes the
 * switch, inside an undo group. The switch's own property changes arrive weakly through
 * ReceiveWeakEvent, which re-syncs the cached fields so undo or outside edits show in the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Switch = GaldaLor.Synergy.Model.Things.Switch;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class SwitchDetailsViewModel : NetworkViewModelBase, IWeakEventListener, INeedIndirectValidation
    {
        #region Fields

        private readonly IProvideUndo undoProvider;
        /// <summary>
        /// Cached selections, read from the switch at construction, that can drift from the switch
        /// until a model is picked or the switch reports a change.
        /// </summary>
        private Switch.SwitchType switchType;
        private SwitchRow switchModel;
        private string manufacturer;

        #endregion

        #region Constructors
        public SwitchDetailsViewModel(Switch swtch, IProvideUndo undoProvider)
        {
            ObjectTitle = "Switch Details";
            EditingObject = this.Switch = swtch;
            this.undoProvider = undoProvider;

            switchType = Switch.Type;
            manufacturer = Switch.Manufacturer;
            switchModel = Switch.SwitchModel;
            // An empty property name subscribes to every property change of the switch, and the
            // weak manager keeps the switch from holding this view model alive.
            PropertyChangedEventManager.AddListener(Switch, this, String.Empty);
        }

        #endregion

        #region Properties

        public IProvideUndo UndoProvider
        {
            get { return undoProvider; }
        }

		public Switch.SwitchType SwitchType
        {
            get { return switchType; }
            set
            {
                // Only the filter changes here; the cached manufacturer is not reset, so Models
                // can come back empty when that manufacturer makes no switch of the new type.
                switchType = value;
                OnPropertyChanged("Models");
                OnPropertyChanged("Manufacturers");
            }
        }
        
		public string Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                OnPropertyChanged("Models");
            }
        }

        public SwitchRow SwitchModel
        {
            get { return Switch.SwitchModel; }
            set
            {
                // A null selection from the bound list leaves the switch unchanged.
                if(value == null)
                {
                    return;
                }
                // Wrapping the update in an undo group lets one undo revert the whole model
                // change. After it, the first card raises a Ports notice; First() throws if the
                // switch has no cards.
                using (new UndoGroupWrapper(undoProvider, "set switch model"))
                {
                    var update = new UpdateSwitchModel(Switch);
                    update.Update(value);
                }
				((IHaveOnPropertyChangedMethod)Switch.Cards.First()).OnPropertyChanged("Ports");
            }
        }
        
        private void OnSwitchPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
			// Only these three switch properties affect the cached selections and lists.
			if(e.PropertyName == "Manufacturer" || e.PropertyName == "Type" || e.PropertyName == "SwitchModel")
            {
				// Changes flagged as safe to ignore for undo leave the cached fields as they are.
				if (ExtendsPropertyChangedEventArgs.IsSafeToIgnoreForUndo(e))
					return;

                switch(e.PropertyName)
                {
                    case "Type":
                        switchType = Switch.Type;
						OnPropertyChanged("SwitchType");
                        OnPropertyChanged("Manufacturers");	
                        OnPropertyChanged("Models");
                        return;
                    // The Manufacturer notice itself is raised by ReceiveWeakEvent, and only for
                    // extended event args.
                    case "Manufacturer":
                        manufacturer = Switch.Manufacturer;
                        OnPropertyChanged("Models");
                        return;
                    case "SwitchModel":
                        switchModel = Switch.SwitchModel;
                        OnPropertyChanged("SwitchModel");
                        return;
                }
            }
        }

        public Switch Switch { get; private set; }

        /// <summary>
        /// The enum is mapped to the data's type strings "Ethernet" and "FC", and BOTH takes
        /// either. Distinct collapses a manufacturer listed once per model. Any other type returns
        /// every manufacturer, materialised with ToList, while the filtered cases stay deferred and
        /// requery on each enumeration.
        /// </summary>
        public IEnumerable<string> Manufacturers
        {
            get
            {
                switch(switchType)
                {
				case GaldaLor.Synergy.Model.Things.Switch.SwitchType.ETHERNET:
                    return (from s in GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager.Switch
                            where s.SwitchType == "Ethernet"
                            select s.Manufacturer).Distinct();
				case GaldaLor.Synergy.Model.Things.Switch.SwitchType.FIBER_CHANNEL:
                    return (from s in GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager.Switch
                            where s.SwitchType == "FC"
                            select s.Manufacturer).Distinct();
				case GaldaLor.Synergy.Model.Things.Switch.SwitchType.BOTH:
					return (from s in GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager.Switch
							where s.SwitchType == "FC" || s.SwitchType == "Ethernet"
							select s.Manufacturer).Distinct();
                }
                return (from s in GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager.Switch
                        select s.Manufacturer).Distinct().ToList();
            }
        }
        /// <summary>
        /// Filters by both cached selections, so with type FIBER_CHANNEL and a manufacturer only
        /// shown with Ethernet rows, the result is empty. Any unmapped type yields null rather than
        /// an empty list.
        /// </summary>
        public IEnumerable<SwitchRow> Models
        {
            get
            {
                switch(switchType)
                {
				case GaldaLor.Synergy.Model.Things.Switch.SwitchType.ETHERNET:
                    return from s in GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager.Switch
                           where s.Manufacturer == manufacturer && s.SwitchType == "Ethernet"
                           select s;
				case GaldaLor.Synergy.Model.Things.Switch.SwitchType.FIBER_CHANNEL:
                    return from s in GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager.Switch
                           where s.Manufacturer == manufacturer && s.SwitchType == "FC"
                           select s;
				case GaldaLor.Synergy.Model.Things.Switch.SwitchType.BOTH:
					return from s in GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager.Switch
						   where s.Manufacturer == manufacturer && (s.SwitchType == "FC" || s.SwitchType == "Ethernet")
						   select s;
                }
                return null;
            }
        }

        #endregion

        #region Methods

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new SwitchDetailsView();
        }

        /// <summary>
        /// Only events whose sender is a switch are handled, yet true is returned in every case,
        /// telling the event manager the event was handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if(sender is GaldaLor.Synergy.Model.Things.Switch)
            {
                OnSwitchPropertyChanged(sender, e as PropertyChangedEventArgs);
				ExtendedPropertyChangedEventArgs epce = e as ExtendedPropertyChangedEventArgs;
				if(epce != null)
					if(epce.PropertyName == "Manufacturer")
						OnPropertyChanged("Manufacturer");
            }

            return true;
        }
        /// <summary>
        /// Validation for SwitchModel and Manufacturer is redirected to the switch's properties of
        /// the same name; any other property keeps its original target.
        /// </summary>
        void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            if(propertyName == "SwitchModel")
            {
                targetChanger.SetNewTarget(Switch, "SwitchModel");
            }
            else if (propertyName == "Manufacturer")
            {
                targetChanger.SetNewTarget(Switch, "Manufacturer");
            }
        }

        #endregion
        
		/// <summary>
		/// Adds nothing beyond the base initialisation.
		/// </summary>
		protected override void InitializeAspects()
		{
			base.InitializeAspects();
		}
	}
}
