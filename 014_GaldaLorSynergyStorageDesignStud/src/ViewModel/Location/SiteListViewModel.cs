using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using Telerik.Windows.Controls.DragDrop;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
    /// <summary>
    /// ViewModel for a list of location Things.
    /// This view model allows this editor to be used by the models in the site tree.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class SiteListViewModel : BaseNavigationViewModel, IWeakEventListener
    {
        /// <summary>
        /// Currently selected item.
        /// </summary>
        private object selectedItem;

        /// <summary>
        /// Drag command
        /// </summary>
        public ComposableCommand DragCommand { get; private set; }

        /// <summary>
        /// Drop command.
        /// </summary>
        public ComposableCommand DropCommand { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiteListViewModel"/> class.
        /// </summary>
        /// <param name="parentViewModel">The parent View model.</param>
        public SiteListViewModel(IControlOverallNavigation parentViewModel): base(parentViewModel)
        {
            // Must be set before the other steps, since AttachCommand, InitializeSites and the
            // listener registration below all read ScenarioModel.
            ScenarioModel = parentViewModel.ScenarioModel;
            AttachCommand();
            InitializeSites();
            // A weak listener, so the scenario's Sites collection does not keep this view model
            // alive. Changes to the collection arrive in ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener(ScenarioModel.Sites, (IWeakEventListener)this);
        }

        /// <summary>
        /// Attach Drag and Drop Commands
        /// </summary>
        public void AttachCommand()
        {
            // The commands are rebuilt on each call. A binding made before a later call keeps the
            // old instance, because the setters raise no change notice of their own beyond the
            // class aspect.
            this.DragCommand = new ComposableCommand((param) => this.DragSystem(param));
            this.DropCommand = new ComposableCommand((param) => this.DropSystem(param));
        }

        #region Drag and drop functionality
        /// <summary>
        /// Dragging helper.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void DragSystem(object param)
        {
            DragDropParameter dragDropParameter = param as DragDropParameter;
            IEnumerable<object> onject = dragDropParameter.DraggedItem as IEnumerable<object>;

            // Only reacts while a drop is possible and the dragged payload is a sequence. A single
            // object that is not a sequence is ignored.
            if (dragDropParameter.DragStatus == DragStatus.DropPossible && onject != null)
            {
                if (onject != null && onject.FirstOrDefault().GetType() == typeof(Site))
                {
                    object item = onject.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Dropping helper.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void DropSystem(object param)
        {
            var dragDropParameter = param as DragDropParameter;
            var onject = dragDropParameter.DraggedItem as IEnumerable<object>;
            var itemDroppedOnto = dragDropParameter.DroppedItem;

            // Each dragged item that implements IBelongToSite is reassigned. Other dragged objects
            // are skipped by OfType, and an empty selection does nothing.
            if (dragDropParameter.DragStatus == DragStatus.DropPossible && onject != null)
            {
                var item = onject.FirstOrDefault();
                // Drop a model onto the tree
                IBelongToSite memberDroppedOnto = itemDroppedOnto as IBelongToSite;
                List<IBelongToSite> draggedItems = onject.OfType<IBelongToSite>().ToList();
                draggedItems.ForEach(d => DropOnto(d, memberDroppedOnto, itemDroppedOnto));
            }
        }

        /// <summary>
        /// Dropping one location member onto another.
        /// </summary>
        /// <param name="draggedItem">Member being dragged.</param>
        /// <param name="memberDroppedOnto">Member dropped onto.</param>
        /// <param name="itemDroppedOnto">The item dropped on to.</param>
        private void DropOnto(IBelongToSite draggedItem, IBelongToSite memberDroppedOnto, object itemDroppedOnto)
        {
            // The branches are checked in order, so a real Site target wins over every route that
            // clears the site.
            Site siteDroppedOnto = itemDroppedOnto as Site;

            // Dropping onto anything that matches no branch leaves the item's site unchanged.
            if (draggedItem != null)
            {
                if (siteDroppedOnto != null)
                {
                    draggedItem.Site = siteDroppedOnto;
                }
                else if (itemDroppedOnto is DefaultSite)
                {
                    draggedItem.Site = null;
                }
                else if (memberDroppedOnto != null && memberDroppedOnto.Site == null)
                {
                    draggedItem.Site = null;
                }
                else if (itemDroppedOnto != null && "DefaultSite".Equals(itemDroppedOnto.ToString()))
                {
                    draggedItem.Site = null;
                }
                else if (itemDroppedOnto is SiteListViewModel)
                {
                    draggedItem.Site = null;
                }
            }
        }
        #endregion

        /// <summary>Gets the Scenario model.</summary>
        /// <value>The Scenario Model.</value>
        public ScenarioModel ScenarioModel { get; private set; }

        /// <summary>
        /// Sites in the Scenario.
        /// </summary>
        public Collection<Site> Sites { get; set; }

        /// <summary>
        /// Initialize the Site list.
        /// </summary>
        private void InitializeSites()
        {
            var sites = ScenarioModel.Sites;
            // A fresh snapshot copy is made each time, so later changes to ScenarioModel.Sites
            // only show up after this is called again.
            Sites = new Collection<Site>(sites.ToList());
        }

        /// <summary>
        /// Gets or sets the Currently selected item.
        /// Setting it switches to the editor for the item.
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            // The setter never stores the value directly. SwitchToEditorWindow records it after
            // the editor switch.
            set { SwitchToEditorWindow(value); }
        }

        /// <summary>
        /// Switch to the editor window.
        /// </summary>
        public override void SwitchToEditorWindow(object value)
        {
            // The type checks are ordered, so a value that is both a Site and an IBelongToSite
            // opens the site editor.
            if (value is Site)
            {
                // Bug 64534 - Increase efficiency due to lethargy of databinding listeners
                Site siteDroppedOnto =value as Site;
                ((IHaveOnPropertyChangedMethod)siteDroppedOnto).OnPropertyChanged("Members");
                SwitchToEditor(new SiteDetailsViewModel((Site)value, ScenarioModel));
            }
            else if (value is DefaultSite)
            {
                DefaultSite defaultSize = value as DefaultSite;
                SwitchToEditor(new SiteDetailsViewModel(defaultSize, ScenarioModel));
            }

            else if (value is IBelongToSite)
            {
                SwitchToEditor(new SiteMemberDetailsViewModel((IBelongToSite)value, ScenarioModel));
            }

            // Must be after SwitchToEditor because we need to preserve go to the editor if preservestate event
            // is fired.
            selectedItem = value;

            // Preserve the state of whatever is being shown in the list.
            PreservedState = value;
        }

        /// <summary>
        /// Create the view.
        /// </summary>
        /// <returns>The user control.</returns>
        public override UserControl CreateView()
        {
            return new SiteListView();
        }

        /// <summary>
        /// Receives change notification of the scenario model's sites collection.
        /// </summary>
        /// <param name="managerType">The type.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        /// <returns>true.</returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Fired when the model's sites collecion changed.  Need to reinitialize its observers.
            if (managerType == typeof(CollectionChangedEventManager))
            {
                var args = e as NotifyCollectionChangedEventArgs;
                if (args != null && args.OldItems != null)
                {
                    args.OldItems.OfType<Site>().ToList().ForEach(site => PropertyChangedEventManager.RemoveListener(site, this, string.Empty));
                }

                // Each listener is removed before it is added, so sites that were already hooked
                // are not subscribed twice when the collection changes again.
                ScenarioModel.Sites.ToList().ForEach(site =>
                {
                    PropertyChangedEventManager.RemoveListener(site, this, string.Empty);
                    PropertyChangedEventManager.AddListener(site, this, string.Empty);
                    });

                InitializeSites();
            }
            else if (managerType == typeof(PropertyChangedEventManager))
            {
                OnSitePropertyChange(sender, e as PropertyChangedEventArgs);
                return true;
            }

            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Name");
            return true;
        }

        /// <summary>
        /// Handle changes to Site properties.
        /// Responds to gaining or losing a member in the <paramref name="sender"/>.Members collection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSitePropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Bug 64534 - Sites lethargic
            InitializeSites();
        }

        /// <summary>
        /// Convert off of our selected model item to the controller.
        /// The apliancble types inside this editor are site and its members.
        /// </summary>
        /// <param name="foreign">The other object.</param>
        /// <returns>The applicable type.</returns>
        public override object ConvertToApplicableSelection(object foreign)
        {
            Controller controller = NavigationSelectionConverter.ConvertToController(foreign);

            // Site members pass through unchanged. Anything else maps to its controller, or falls
            // back to the last preserved state when no controller is found.
            return !(foreign is IBelongToSite ) ? controller ?? PreservedState : foreign;
        }
    }
}
