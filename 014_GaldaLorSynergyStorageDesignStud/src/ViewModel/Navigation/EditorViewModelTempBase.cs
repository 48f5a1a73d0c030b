/*
 * Base for editor view models that manages page switching and the breadcrumb trail of the shell's
 * navigation context. mainViewModel has to be set before any breadcrumb helper or
 * StorageSystemBreadCrumb is used. Each crumb's command calls the subclass's NavigateTo.
 */
using System;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using System.Linq;
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation
{
    #region view models
    [AutoNotifyPropertyChanged]
    public abstract class EditorViewModelTempBase : EditorViewModelBase
    {
        protected IControlOverallNavigation mainViewModel;
        BreadCrumb storageSystemBreadCrumb;

        protected abstract void NavigateTo();

        #region Navigation related members
        public void NavigateToNewPage(IControlOverallNavigation sds, BaseNavigationViewModel navigationViewModel)
        {
            // The new page is installed only if switching to the editor succeeds. Otherwise
            // navigation is left unchanged.
            if (sds.SwitchToEditor(null, false, null))
            {
                sds.NavigationViewModel = navigationViewModel;
                ((IHaveOnPropertyChangedMethod)sds).OnPropertyChanged("CurrentNavigationView");
                if (navigationViewModel.MyWelcomeView != null)
                {
                    navigationViewModel.ShowWelcomeView();
                }
                RestoreTeeViewPreservedStateIfFound(sds.NavigationViewModel);
            }
        }
        #endregion Navigation related members
        protected void RestoreTeeViewPreservedStateIfFound(BaseNavigationViewModel navigationViewModel)
        {
        }
        protected void AddBreadCrumb(BreadCrumb breadcrumb, BreadCrumb parent)
        {
            // Replaces the existing children of the parent: first through the shell's own removal,
            // then by removing every crumb whose parent has the same text, along with its
            // descendants. For example, adding a new crumb under "Storage System" removes the
            // earlier "Cluster/Controller" crumb and everything below it before the new crumb is
            // appended.
            mainViewModel.RemoveElementsMatchingTheParent(parent);
            mainViewModel.BreadCrumbs.Where(b => parent != null && b.Parent != null && b.Parent.Text == parent.Text).ToList().ForEach(b => RemoveBreadCrumb(b));
            mainViewModel.BreadCrumbs.Add(breadcrumb);
        }

        private void RemoveBreadCrumb(BreadCrumb breadcrumb)
        {
            // Removes descendants depth-first before the crumb itself. ToList copies the matches
            // so the collection is not changed while it is being enumerated.
            mainViewModel.BreadCrumbs.Where(b => b.Parent == breadcrumb).ToList().ForEach(b => RemoveBreadCrumb(b));
            mainViewModel.BreadCrumbs.Remove(breadcrumb);
        }

        protected void AddBreadCrumb(string breadCrumbName, BreadCrumb parent, IEnumerable<BreadCrumb> subMenuItems = null)
        {
            if (parent == null)
            {
                // A null parent is formatted as empty text in the message.
                throw new InvalidOperationException(string.Format("Cannot add {0} to parent {1} ", breadCrumbName, parent));
            }
            var breadcrumb = new BreadCrumb()
            {
                Text = breadCrumbName,
                NavigateCommand = new ComposableCommand(NavigateTo),
                SubItems = subMenuItems,
                Parent = parent
            };
            AddBreadCrumb(breadcrumb, parent);
        }

        protected static BreadCrumb FindBreadCrumb(string name, IControlOverallNavigation sds)
        {
            // Returns null when no crumb has this text. SingleOrDefault throws if two crumbs share
            // the text.
            return sds.BreadCrumbs.Where(crumb => crumb.Text.Equals(name)).SingleOrDefault();
        }
        protected BreadCrumb FindBreadCrumb(string name)
        {
            return FindBreadCrumb(name, mainViewModel);
        }

        protected BreadCrumb StorageSystemBreadCrumb
        {
            get
            {
                // The crumb is cached once found. While it is still missing, every access searches
                // the trail again.
                if (storageSystemBreadCrumb == null)
                {
                    storageSystemBreadCrumb = FindBreadCrumb("Storage System");
                }
                return storageSystemBreadCrumb;
            }
        }
    }
    #endregion view models
}
