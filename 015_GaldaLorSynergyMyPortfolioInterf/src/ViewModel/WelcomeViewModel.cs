/*
 * Tracks whether the welcome view is shown and tells bound WPF controls when that changes. The
 * constructor subscribes to the ShowProjectDetail message through the shared Mediator and then
 * shows the view. Each later message shows or hides it depending on its payload.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.MyPortfolio.Interface.Utility;

    [AutoNotifyPropertyChanged]
    public partial class WelcomeViewModel
    {
        Visibility isWelcomeVisible;

        public Visibility IsWelcomeVisible
        {
            get
            {
                return isWelcomeVisible;
            }
            private set
            {
                isWelcomeVisible = value;
                ((GaldaLor.Synergy.Core.Interfaces.IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsWelcomeVisible");
            }
        }

        public WelcomeViewModel()
        {
            Mediator.Instance.Register(x =>
            {
                ShowHideWelocomeView(x);
            }, ViewModelMessages.ShowProjectDetail);
            ShowHideWelocomeView(null);
        }

        private void ShowHideWelocomeView(object param)
        {
            // A null payload shows the view. Any other payload hides it as Hidden, which still
            // reserves its layout space.
            IsWelcomeVisible = param == null ? Visibility.Visible : Visibility.Hidden;
        }
        
    };
}
