using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using Resources = GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources;

   /// <summary>
   /// This class stores the information about the loaded plugins
   /// </summary>
   public class PluginDetailsViewModel
   {
      #region properties
      /// <summary>
      /// Information about all the plugins loaded in the Synergy application
      /// </summary>
      public List<PluginInfo> Plugins { get; private set; } 
      #endregion
      #region constructor
      /// <summary>
      /// Default Constructor
      /// </summary>
      /// <param name="pluginCollector">The plugin collector.</param>
      public PluginDetailsViewModel(ICollectPlugins pluginCollector)
      {
         // The list is filled once here; plugins collected later are not added.
         Plugins = new List<PluginInfo>();
         RequestAdditionalEntitlementsCommand = new ComposableCommand(RequestAdditionalEntitlements);
         SupportEmailCommand = new ComposableCommand(SupportEmailAction);
         NavigateCommand = new ComposableCommand(HperlinkClicked);
         // Each plugin is wrapped as it stands now, but the wrapper reads through to the plugin on
         // every access, so displayed values follow later changes in it.
         foreach (IPlugin plugin in pluginCollector)
         {
            Plugins.Add(new PluginInfo(plugin));
         }
      }
      #endregion
      #region commands
      /// <summary>
      ///  Gets the request additional entitlements command.
      /// </summary>
      public ComposableCommand RequestAdditionalEntitlementsCommand { get; private set; }

      /// <summary>
      /// Gets or sets the Support Email Action Command with Argument.
      /// Action Parameter object has URL for support email. 
      /// </summary>
      public ComposableCommand SupportEmailCommand { get; private set; }

      /// <summary>
      /// generic hyperlink command
      /// </summary>
      public ComposableCommand NavigateCommand { get; private set; }
      #endregion
      #region eventhandler

      /// <summary>
      /// opens window to request for entitlements
      /// </summary>
      private void RequestAdditionalEntitlements()
      {
         var mail = new MailSender();
         mail.SafeSendEmail(Resources.SynergySupportEmailAddress, "Synergy Entitlement Request", string.Empty);
      }

      /// <summary>
      /// opens the outlook for support email address
      /// </summary>
      /// <param name="obj">The object.</param>
      private void SupportEmailAction(object obj)
      {
         var mail = new MailSender();
         // The command parameter supplies the recipient; a null parameter throws here.
         mail.SafeSendEmail(obj.ToString(), "Support Email", string.Empty);
      }

      /// <summary>
      /// opens the browser for hyperlink
      /// </summary>
      private void HperlinkClicked(object obj)
      {
         // The parameter is handed to the shell as is, so any string the view binds, such as
         // HelpUrl, is opened with its default handler.
         Process.Start(obj.ToString());
      }
      #endregion
      #region classes
      /// <summary>
      /// local class to contain information for the individual plugins
      /// </summary>
      public class PluginInfo
      {
         #region properties
         /// <summary>
         /// Gets or sets the plugin.
         /// </summary>
         /// <value>The plugin.</value>
         private IPlugin Plugin { get; set; }
         #endregion
         #region constructor
         /// <summary>
         /// Default constructor used to store the information for the individual plugins
         /// </summary>
         /// <param name="plugin">The plugin.</param>
         public PluginInfo(IPlugin plugin)
         {
            Plugin = plugin;
         }
         #endregion

         #region properties
         /// <summary>
         /// Gets the id of the plugin.
         /// </summary>
         public string Id
         {
            get { return Plugin.Id; }
         }

         /// <summary>
         /// Gets the name of the plugin.
         /// </summary>
         public string Name
         {
            get { return Plugin.Name; }
         }

         /// <summary>
         /// Gets the version of the plugin.
         /// </summary>
         public string Version
         {
            // The version is recomputed through PluginHelper on every read rather than stored.
            get { return PluginHelper.GetPluginVersion(Plugin).ToString(); }
         }

         /// <summary>
         /// Gets the help URL of the plugin.
         /// </summary>
         public string HelpUrl
         {
            get
            {
               // An empty or null help link falls back to the general support page, so the link is
               // never blank.
               return String.IsNullOrEmpty(Plugin.HelpUrl) ? Resources.SynergySupportURL : Plugin.HelpUrl;
            }
         }

         /// <summary>
         /// Gets the support email URL of the plugin.
         /// </summary>
         public string SupportEmailAddress
         {
            get
            {
               // An empty or null address falls back to the general tools support mailbox.
               return
                  String.IsNullOrEmpty(Plugin.SupportEmailAddress)
                     ? "tools_support@vendor.example" : Plugin.SupportEmailAddress;
            }
         }

         /// <summary>
         /// Gets whether the plugin is visible.
         /// </summary>
         public string IsVisible
         {
            get
            {
               // The result is text rather than a bool so the grid can show yes or no without a
               // converter.
               return Plugin.IsVisible() ? "yes" : "no";
            }
         }

         /// <summary>
         /// Gets whether the plugin is enabled.
         /// </summary>
         public string IsEnabled
         {
            get
            {
               return Plugin.IsEnabled() ? "yes" : "no";
            }
         }

         /// <summary>
         /// Gets the visual of the plugin.
         /// </summary>
         public BitmapImage TinyPluginBitmap
         {
            get
            {
               return Plugin.TinyPluginBitmap;
            }
         }
         #endregion
      } 
      #endregion
   }
}
