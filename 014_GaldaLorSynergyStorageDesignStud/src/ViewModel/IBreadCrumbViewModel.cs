/*
 * Declares a breadcrumb item with read-only text, an enabled flag and a navigation command.
 */
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public interface IBreadCrumbViewModel
    {
        string Text { get;}
        bool IsEnabled { set; get; }
        ComposableCommand NavigateCommand { set; get; }
    }
}
