/*
 * WPF user control that can be filled from portfolio data: cloneFromData passes the data and the
 * control itself to a caller-supplied delegate, which does all the loading.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using com.galdalor.pelnevan.synergy.pluginAPI;

namespace GaldaLor.Synergy.QuickPlatformSelector.View
{
    /// <summary>
    /// Interaction logic for QPSView.xaml
    /// </summary>
    public partial class QPSView : UserControl, ICloneData
    {
        public delegate void LoadsDataFromMyPortfolioDelegate(MyPortfolioDataRootNode data, QPSView qpsView);

        public QPSView()
        {
            InitializeComponent();
        }

        public void cloneFromData(MyPortfolioDataRootNode data)
        {
            // LoadsDataFromMyPortfolio must be assigned before this runs, since invoking an unset
            // delegate throws.
            LoadsDataFromMyPortfolio(data, this);
        }

        public LoadsDataFromMyPortfolioDelegate LoadsDataFromMyPortfolio { get; set; }
    }
}
