/*
 * Shows the location details of one site member, taking its headers and title from the member's
 * runtime type name and a display label. When the member is a Controller, the constructor
 * registers this object as a weak listener on the controller's property changes. Each delivered
 * change re-raises HasRackPosition. A PropertyChanged event from a Controller also rebuilds
 * ObjectTitle.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

#region

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

#endregion

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
// ReSharper disable once CheckNamespace        
    [AutoNotifyPropertyChanged]
    public class SiteMemberDetailsViewModel : SiteViewModelBase, IWeakEventListener
    {
        private readonly ScenarioModel scenarioModel;

        public SiteMemberDetailsViewModel(IBelongToSite member, ScenarioModel scenarioModel)
        {
            Member = member;
            this.scenarioModel = scenarioModel;
            ObjectTitle = GetMemberTitle(member);
            var controller = member as Controller;
            if (controller != null)
            {
                // An empty property name subscribes to changes of every property. The weak manager
                // keeps only a weak reference to this listener, so the controller alone does not
                // keep it alive.
                PropertyChangedEventManager.AddListener(controller, this, string.Empty);
            }
        }

        public ScenarioModel Model { get { return this.scenarioModel; } }

        public IBelongToSite Member { get; private set; }

        public IProvideUndo UndoProvider { get { return this.scenarioModel.UndoProvider; } }

        /// <summary>
        /// Uses the runtime type name. For a Controller member, SiteHeader becomes "Controller
        /// Site" and RackPositionHeader becomes "Controller Cabinet Position".
        /// </summary>
        public string HeaderName { get { return Member.GetType().Name; } }

        public string SiteHeader { get { return String.Format("{0} Site", HeaderName); } }

        public string RackPositionHeader { get { return String.Format("{0} Cabinet Position", HeaderName); } }

        public bool HasRackPosition { get { return Member is IHaveRackPosition; } }

        public override UserControl CreateView()
        {
            return new SiteMemberDetailsView();
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                PropertyChanged(sender, e as PropertyChangedEventArgs);
            }
            // Raised for every delivered event, whichever manager sent it.
            this.OnPropertyChanged("HasRackPosition");
            return true;
        }

        private string GetMemberTitle(IBelongToSite member)
        {
            var controller = member as Shelf;
            // Shelf and Controller get labels from the converter; any other member falls back to
            // ToString. For a Shelf, the title reads "Shelf <label> Location Details".
            string identityLabel = controller != null
                                       ? SiteMemberLabelConverter.GetDisplayString(controller)
                                       : member is Controller
                                             ? SiteMemberLabelConverter.GetDisplayString((Controller) member)
                                             : member.ToString();
            return String.Format("{0} {1} Location Details", HeaderName, identityLabel);
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var controller = sender as Controller;

            // Any property change on a Controller rebuilds the title, even when the label does not
            // change.
            if (controller != null)
            {
                this.ObjectTitle = GetMemberTitle(controller);
                OnPropertyChanged("ObjectTitle");
            }
        }
    }
}
