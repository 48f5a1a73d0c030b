/*
 * Drives the Virtualization section of the navigation. Four commands each open a page taken from
 * the shared view-model factory and then rebuild the bread-crumb trail in
 * MainViewModel.BreadCrumbs. Each trail update first makes sure Home, Storage System and
 * Virtualization crumbs lead the list, then passes the Virtualization crumb to
 * RemoveElementsMatchingTheParent and appends a fresh crumb for the chosen page. Crumbs are found
 * by their Text, so changing a label in the shared list breaks these lookups.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [AutoNotifyPropertyChanged]
    public class VirtualizationNavigationViewModel : BaseNavigationViewModel
    {
        #region Constructor & Private Objects

        public VirtualizationNavigationViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel)
        {
            // The commands are created once, here, and the view binds to them through the
            // auto-notifying properties below.
            AttachCommand();
        }

        public override UserControl CreateView()
        {
            return new VirtualizationNavigationView();
        }

        protected override UserControl CreateWelcomeView()
        {
            return new VirtualizationWelcomeView();
        }

        private void AttachCommand()
        {
            NavigateToVFilersCmd = new ComposableCommand(NavigateToVFilers);
            NavigateToMapStorageCmd = new ComposableCommand(NavigateToMapStorage);
            NavigateToVFilerDRCmd = new ComposableCommand(NavigateToVFilerDR);
            NavigateToVServersCmd = new ComposableCommand(NavigateToVServers);
        }

        private BreadCrumb virtualization;

        private BreadCrumb Virtualization
        {
            get
            {
                // Every read queries the live crumb list again and overwrites the cached field.
                // SingleOrDefault returns null when no crumb has this text and throws if two
                // crumbs do.
                virtualization = MainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Virtualization")).SingleOrDefault();
                return virtualization;
            }
        }
        #endregion

        #region Commands

        [AutoNotifyProperty(SetterModifier = AccessModifier.Private)]
        public ComposableCommand NavigateToVFilersCmd { get; private set; }

        [AutoNotifyProperty(SetterModifier = AccessModifier.Private)]
        public ComposableCommand NavigateToMapStorageCmd { get; private set; }

        [AutoNotifyProperty(SetterModifier = AccessModifier.Private)]
        public ComposableCommand NavigateToVFilerDRCmd { get; private set; }

        [AutoNotifyProperty(SetterModifier = AccessModifier.Private)]
        public ComposableCommand NavigateToVServersCmd { get; private set; }
        #endregion

        #region Navigation Tab

        private void NavigateToVFilers()
        {
            // Navigation happens before the crumb update, and the crumb's own command calls this
            // method again, so clicking the crumb repeats both steps.
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<VFilersNavigationViewModel>());
            AddVFilersBreadCrumb();
        }

        private void NavigateToMapStorage()
        {
            NavigateToNewPage(
                MainViewModel.ViewModelFactory.GetViewModel<MappedStorageToVFilerNavigationViewModel>());

            AddMapStorageBreadCrumb();
        }

        private void NavigateToVFilerDR()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<VFilerDRViewModel>());
            AddVFilerDRBreadCrumb();
        }

        private void NavigateToVServers()
        {
            NavigateToNewPage(MainViewModel.ViewModelFactory.GetViewModel<VServersListViewModel>());
            AddVServersBreadCrumb();
        }

        #endregion

        #region BreadCrumb Support

        /// <summary>
        /// Adds a bread crumb link to the VFilersViewModel
        /// </summary>
        private void AddVFilersBreadCrumb()
        {
            // The parent chain must be built first, because the Virtualization crumb passed to the
            // removal call is read from the list and is null until that chain exists.
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Virtualization);
            MainViewModel.BreadCrumbs.Add(VFilers);
        }

        public BreadCrumb VFilers
        {
            get
            {
                // A new crumb is built on every read, and its Parent is looked up from the current
                // list at that moment.
                return new BreadCrumb
                {
                    Text = "vFilers (Multistore)",
                    NavigateCommand = new ComposableCommand(NavigateToVFilers),
                    Parent = Virtualization
                };
            }
        }

        /// <summary>
        /// Adds a bread crumb link to the MapStorageViewModel
        /// </summary>
        private void AddMapStorageBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Virtualization);
            MainViewModel.BreadCrumbs.Add(MappedStorage);
        }

        public BreadCrumb MappedStorage
        {
            get
            {
                return new BreadCrumb
                {
                    Text = "Mapped Storage",
                    NavigateCommand = new ComposableCommand(NavigateToMapStorage),
                    Parent = Virtualization
                };
            }
        }

        /// <summary>
        /// Adds a bread crumb link to the VFilerDRViewModel
        /// </summary>
        private void AddVFilerDRBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Virtualization);
            MainViewModel.BreadCrumbs.Add(VFilerDR);
        }

        public BreadCrumb VFilerDR
        {
            get
            {
                return new BreadCrumb
                {
                    Text = "vFiler DR",
                    NavigateCommand = new ComposableCommand(NavigateToVFilerDR),
                    Parent = Virtualization
                };
            }
        }

        /// <summary>
        /// Adds a bread crumb link to the VServersViewModel
        /// </summary>
        private void AddVServersBreadCrumb()
        {
            AddParentBreadCrumbIfDoesNotExists();
            MainViewModel.RemoveElementsMatchingTheParent(Virtualization);
            MainViewModel.BreadCrumbs.Add(VServers);
        }

        public BreadCrumb VServers
        {
            get
            {
                return new BreadCrumb
                {
                    Text = "vServer",
                    NavigateCommand = new ComposableCommand(NavigateToVServers),
                    Parent = Virtualization
                };
            }
        }

        /// <summary>
        /// Do not attempt to use the virtualization variable in this method before
        /// calling this function.  The variable is not initialized at that point.
        /// </summary>
        public override void AddParentBreadCrumbIfDoesNotExists()
        {
            // The check reads the live list through the property rather than the cached field, so
            // a trail that was reset elsewhere gets rebuilt here.
            if (Virtualization == null)
            {
                var home = MainViewModel.BreadCrumbs.Where(crumb =>
                    crumb.Text.Equals("Home")).SingleOrDefault();

                var storageSystem = MainViewModel.BreadCrumbs.Where(crumb =>
                    crumb.Text.Equals("Storage System")).SingleOrDefault();

                // When Storage System is not on the trail, it is taken from Home's sub-items and
                // re-parented to Home. Home must be on the trail and must list that sub-item, or
                // the dereference throws.
                if (storageSystem == null)
                {
                    storageSystem = home.SubItems.Where(crumb =>
                        crumb.Text.Equals("Storage System")).SingleOrDefault();

                    storageSystem.Parent = home;

                    MainViewModel.BreadCrumbs.Add(storageSystem);
                }

                // The crumbs to drop are copied into a separate list first, because removing items
                // while enumerating the live collection would throw. For example, a trail of Home,
                // Storage System and two other crumbs keeps only the first two.
                var crumbsToRemove = MainViewModel.BreadCrumbs.Where(crumb =>
                    !crumb.Equals(home) && !crumb.Equals(storageSystem))
                    .ToList();

                crumbsToRemove.ForEach(crumb => { MainViewModel.BreadCrumbs.Remove(crumb); });

                // The Virtualization crumb comes from Storage System's sub-items and is stored in
                // the cached field. It is then appended after the two crumbs that were kept.
                virtualization = storageSystem.SubItems.Where(crumb =>
                    crumb.Text.Equals("Virtualization")).SingleOrDefault();

                virtualization.Parent = storageSystem;
                MainViewModel.BreadCrumbs.Add(virtualization);
            }
        }
        #endregion
    }
}
