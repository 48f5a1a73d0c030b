/*
 * Makes this class available to the host as a plugin through a MEF export of IPlugin, and supplies
 * fixed identity, ordering, category, icon and label values. The host calls CreateView with a
 * scenario model and a plugin context. CreateView keeps the model for reads through
 * ScenarioModelProperty and rebuilds a root node from any serialized plugin state in the context.
 * It then passes the plugin, the model, that node and the context to a wizard form. The form is
 * loaded before being placed in a LegacyPluginView, which is returned as the view.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using com.galdalor.pelnevan.synergy.pluginAPI;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.MyPortfolio.Model;

/**
 * This class provides the plugin interface necessary for SE to load this plugin into the portfolio model.
 */
namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard {
    /// <summary>
    /// MEF composition offers this class to IPlugin imports only because of this export attribute.
    /// </summary>
    [Export(typeof(IPlugin))]
    public class SnapCalcWizardPlugin : IPlugin
    {
        //Declare the fields associated with properties
        private string strPluginId;
        private string strPluginName;
        /// <summary>
        /// Stays null until CreateView runs, so ScenarioModelProperty read earlier yields null.
        /// </summary>
        private ScenarioModel scenarioModel ;

        public SnapCalcWizardPlugin()
        {
            //Initialize fields
            this.strPluginId = "com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard";
            // Name, MenuText and ButtonText all return this one string, so changing it renames all
            // three at once.
            this.strPluginName = "Quick Bandwidth Wizard";
        }

        #region "IPlugin Members"

        public string Id
        {
            get
            {
                return this.strPluginId;
            }
        }

        public string Name
        {
            get
            {
                return this.strPluginName;
            }
        }

        public int Order
        {
            get
            {
                // Ordering and category come from shared PluginHelper values rather than from this
                // class.
                return PluginHelper.ORDER_SNAPCALC;
            }
        }

        public IPluginCategory Category
        {
            get
            {
                return PluginHelper.LegacyTools;
            }
        }

        public string HelpUrl
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// IsEnabled and IsVisible check no state; the plugin is always offered as enabled and
        /// visible.
        /// </summary>
        public bool IsEnabled()
        {
            return true;
        }

        public bool IsVisible()
        {
            return true;
        }

        public BitmapImage JumboPluginBitmap
        {
            get
            {
                // The as cast yields null instead of throwing if the resource is not a
                // BitmapImage; each icon size below follows the same rule.
                return PluginIcons.QBW128x128 as BitmapImage;
            }
        }

        public BitmapImage LargePluginIcon
        {
            get
            {
                return PluginIcons.QBW64x64 as BitmapImage;
            }
        }

        public BitmapImage MediumPluginBitmap
        {
            get
            {
                return PluginIcons.QBW48x48 as BitmapImage;
            }
        }

        public BitmapImage SmallPluginBitmap
        {
            get
            {
                return PluginIcons.QBW32x32 as BitmapImage;
            }
        }

        public BitmapImage TinyPluginBitmap
        {
            get
            {
                return PluginIcons.QBW16x16 as BitmapImage;
            }
        }

        public string MenuText
        {
            get
            {
                return this.strPluginName;
            }
        }

        public string ButtonText
        {
            get
            {
                return this.strPluginName;
            }
        }

        public string SupportEmailAddress
        {
            get
            {
                return string.Empty;
            }
        }

        public Version Version
        {
            get
            {
                // A new all-zero Version is built on each read.
                return new Version(0, 0, 0, 0);
            }
        }

        public ScenarioModel ScenarioModelProperty  { 
            get{
                return this.scenarioModel;
            }
            // The private setter means only this class assigns the model, which it does in
            // CreateView.
            private set {this.scenarioModel = value;}
        }

        public UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner,
            Project project, ScenarioMetadata scenarioMetadata)
        {
            // The model is stored before the form is built, so ScenarioModelProperty already holds
            // it while the form is constructed and loaded.
            this.ScenarioModelProperty = scenarioModel;

            // Grab the saved state for this plugin and the scenario model.
            MyPortfolioDataRootNode mypRootNode = CheckIfPluginDataExistsAndRehydrate(owner);

            frmSnapCalcWizard snapCalcWizardForm = new frmSnapCalcWizard( this, scenarioModel, mypRootNode, owner );
            snapCalcWizardForm.LoadForm();

            LegacyPluginView pluginView = new LegacyPluginView(snapCalcWizardForm);
            return pluginView;
        }

        /// <summary>
        /// Returns null when the context's saved state is null or empty. Otherwise it hands the
        /// whole string to the node factory and casts the result, so a node of another type throws
        /// InvalidCastException.
        /// </summary>
        private MyPortfolioDataRootNode CheckIfPluginDataExistsAndRehydrate(IPluginContext context)
        {
            string myPortfolioData = context.SerializedPluginState;
            MyPortfolioDataRootNode myPortfolioRootNode = null;
            //check for to see if we have anything saved
            if (!string.IsNullOrEmpty(myPortfolioData))
            {
                myPortfolioRootNode = (MyPortfolioDataRootNode)MyPortfolioNodeFactory.Instance.createNode(myPortfolioData);
            }
            return myPortfolioRootNode;
        }

        //**************************************************************** 
        //Function Name: ToolbarCloseButtons Property
        //Purpose: 
        // Controls what buttons will appear on SE when we user our plugin.
        //      
        //Parameters:
        // None
        //
        //Return Values:
        // Null
        //      
        //Algorithm:
        // 
        //Assumptions:
        //
        //      
        //**************************************************************** 
        public ToolbarCloseButtons ToolbarCloseButtons
        {
            get
            {
                // The value is fixed, so every view of this plugin gets the same toolbar close
                // controls.
                return ToolbarCloseButtons.DblArrowCloseAndButton;
            }
        }

        #endregion 
    }
}
