using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

#region

using System.Collections.Generic;

#endregion

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
// ReSharper disable once CheckNamespace        
    [AutoNotifyPropertyChanged]
    public class SiteDetailsViewModel : EditorViewModelBase, System.IDisposable
    {
        private readonly Site site = null;
        private readonly ScenarioModel scenarioModel;
        private IEnumerable<RackGroup> rackGroups = null;

        public Site Site { get { return this.site; } }

        public DefaultSite DefaultSite { get; private set; }

        public bool IsNonDefaultSite { get { return site != null; } }

        public ObservableCollection<IBelongToSite> SortedMembers { get; private set; }
       
        /// <summary>
        /// The query is lazy: each enumeration regroups the current SortedMembers, and groups keep
        /// the descending position order of SortedMembers.
        /// </summary>
        public IEnumerable<IGrouping<int, IHaveRackPosition>> GroupedMembers
        {
            get
            {
                // use Linq to group all Members with rack positions by Rack number
                return from m in SortedMembers // sorted members, sorted within rack by EIA number
                       where m is IHaveRackPosition // only members with valid rack positions
                       select (IHaveRackPosition)m // same order, but keep the rackPosition model object
                       into rpm                    // bring references to these rackPosition model objects into scope
                       group rpm by rpm.RackNumber;// group by rack number    
            }
        }

        /// <summary>
        /// Groups are made in order of first appearance in SortedMembers, so they are reordered by
        /// ascending rack number here.
        /// </summary>
        private IEnumerable<RackGroup> CreateProxies()
        {
            var result = from g in GroupedMembers
                         select new RackGroup(g);

            return from rg in result
                         orderby rg.RackNumber
                             select rg;

        }

        /// <summary>
        /// RackGroups has no change notification of its own, and the weaving attribute that would
        /// announce it is not woven, so the new lists are announced here.
        /// </summary>
        public void UpdateProxies()
        {
            RackGroups = CreateProxies();
            OnPropertyChanged("SortedMembers");
            OnPropertyChanged("RackGroups");
        }
        
        public IEnumerable<RackGroup> RackGroups
        {
            get { return this.rackGroups; }
            set { this.rackGroups = value; }
        }
        

        public SiteDetailsViewModel(Site site, ScenarioModel scenarioModel)
        {
            ObjectTitle = "Site Details";
            // site stays null for a DefaultSite, which is what IsNonDefaultSite and
            // FillMembersList use to pick the member source.
            EditingObject = this.site = site;
            this.scenarioModel = scenarioModel;
            // Members present now get property handlers here; members added later get them from
            // the collection handler.
            SubscribeCollectionChange(this.Site.Members);
            SubscribeSiteMembersPropertyChange(this.Site.Members);
            // Created before filling so SortedMembers is never null, though the fill then replaces
            // it with a new collection.
            SortedMembers = new ObservableCollection<IBelongToSite>();
            FillSiteMembersList();            
        }

        public SiteDetailsViewModel(DefaultSite dsite, ScenarioModel scenarioModel)
        {
            ObjectTitle = "DefaultSite Details";
            this.site = null;
            this.DefaultSite = dsite;
            this.scenarioModel = scenarioModel;
            // Dispose unsubscribes these handlers when the display leaves this editor.
            SubscribeCollectionChange(this.DefaultSite.Members);
            SubscribeSiteMembersPropertyChange(this.DefaultSite.Members);
            SortedMembers = new ObservableCollection<IBelongToSite>();
            FillDefaultSiteMembersList();
        }

        public override UserControl CreateView()
        {
            return new SiteDetailsView();
        }

        private void FillMembersList()
        {
            if (this.IsNonDefaultSite)
            {
                this.FillSiteMembersList();
                return;
            }
            this.FillDefaultSiteMembersList();
        }

        private void FillSiteMembersList()
        {
            // Positioned members get key -PositionInRack and the rest 1, so for positions 1..42
            // they run 42 down to 1, then unpositioned members last; a position of -1 or lower
            // sorts after them.
            this.SortedMembers = new ObservableCollection<IBelongToSite>((from m in Site.Members
                                                                          orderby m is IHaveRackPosition ? -((IHaveRackPosition)m).PositionInRack : 1 // end with members without rack position, rev sort by position
                                                                          select m).ToList());
            this.UpdateProxies();
        }

        private void FillDefaultSiteMembersList()
        {
            this.SortedMembers = new ObservableCollection<IBelongToSite>((from m in DefaultSite.Members
                                                                          orderby m is IHaveRackPosition ? -((IHaveRackPosition)m).PositionInRack : 1 // end with members without rack position, rev sort by position
                                                                          select m).ToList());
            this.UpdateProxies();
        }

        private void SubscribeCollectionChange(INotifiableCollection<IBelongToSite> i)
        {
            if (i != null)
                i.CollectionChanged += this.ModelChanged;
        }

        private void SubscribeSiteMembersPropertyChange(IEnumerable<IBelongToSite> members)
        {
            // Every member is cast to BelongsToModel; a member of another type throws
            // InvalidCastException here.
            members.ToList().ForEach(m => ((BelongsToModel)m).PropertyChanged += this.PropertyChanged);
        }

        public void ModelChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                e.OldItems.OfType<BelongsToModel>().ToList().ForEach(m => m.PropertyChanged -= this.PropertyChanged);
            if (e.NewItems != null)
                SubscribeSiteMembersPropertyChange(e.NewItems.OfType<IBelongToSite>());
            FillMembersList();
        }

        public void Dispose()
        {
            // Without this, the member list and its members keep this view model alive and keep
            // calling it.
            var members = this.IsNonDefaultSite ? this.Site.Members : this.DefaultSite.Members;
            members.CollectionChanged -= this.ModelChanged;
            members.ToList().ForEach(m => ((BelongsToModel)m).PropertyChanged -= this.PropertyChanged);
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var m = sender as IHaveRackPosition;
            var ee = e as ExtendedPropertyChangedEventArgs;
            // Without extended args or an int original value there is nothing to compare, so no
            // rebuild happens.
            int? originalValue = ee == null ? (int?) null : ee.OriginalValue as int?;

            // Rebuilds only when RackNumber or PositionInRack really differs from its original
            // value, ignoring same-value notifications and other properties.
            if (m != null && originalValue != null)
                if (("RackNumber".Equals(e.PropertyName) && (m.RackNumber != originalValue)) ||
                    ("PositionInRack".Equals(e.PropertyName) && (m.PositionInRack != originalValue))) FillMembersList();
        }
    }
}
