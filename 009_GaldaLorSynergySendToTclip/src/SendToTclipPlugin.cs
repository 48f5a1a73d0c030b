/*
 * Does its whole job inside CreateView, which the host calls to get a view. It signs in with
 * stored credentials, then pushes the scenario together with the receipt from the previous send.
 * On a posted send it stores the new receipt in the scenario metadata and opens the receipt's
 * location. Every outcome is reported in a message box, and null is always returned, so no view is
 * ever produced. The other members only describe the button, its icons and its labels to the host.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.Common.Providers;

namespace GaldaLor.Synergy.SendToTclip
{
    [Export(typeof(IPlugin))]
    public class SendToTclipPlugin : IPlugin
    {
        public UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            // Without metadata there is no previous receipt to read and nowhere to store a new
            // one, so nothing is attempted.
            if (scenarioMetadata == null)
                return null;
            // Any exception from sign-in, sending or opening the location lands in the catch below
            // and is shown as an error box instead of reaching the host.
            try
            {
                var authenticator = new Authenticator(new AnodeCredentialProvider());
                var authenticationStatus = authenticator.AuthenticateWithSynergyStoredCredentials();
                if (authenticationStatus.Authenticated)
                {
                    var sender = new SendTo(new TclipSendToProvider());
                    // The stored receipt from the last send is passed along with the
                    // authentication status.
                    var receipt = sender.Push(scenarioModel, authenticationStatus, scenarioMetadata.LastSendToReceipt);
                    if (receipt.Posted)
                    {
                        // The receipt is replaced only when the send was posted, so a rejected
                        // send leaves the earlier receipt in place for the next attempt.
                        scenarioMetadata.LastSendToReceipt = receipt;
                        // Process.Start on a location string opens it with the shell's default
                        // handler, for example a browser for a web address.
                        Process.Start(receipt.SendToResourceLocation);
                    }
                    else
                    {
                        MessageBox.Show(receipt.Message, "Scenario Send Failure", System.Windows.
                                            MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(authenticationStatus.Message, "Scenario Send Failure -- Authentication", 
                                    System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception exception)
            {
                var message = string.Format("Can't send scenario to Tool Clipboard Service:  {0}", exception.Message);
                MessageBox.Show(message, "Error", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Every path ends here, including errors.
            return null;
        }

        public int Order { get { return int.MinValue + 160; } }

        public BitmapImage JumboPluginBitmap
        {
            // Jumbo, Large and Medium all reuse the 48x48 icon, and the 'as' cast yields null if
            // the icon is not a BitmapImage.
            get { return FrameworkIcons.SendTo48x48 as BitmapImage; }
        }

        public BitmapImage LargePluginIcon
        {
            get { return FrameworkIcons.SendTo48x48 as BitmapImage; }
        }

        public BitmapImage MediumPluginBitmap
        {
            get { return FrameworkIcons.SendTo48x48 as BitmapImage; }
        }

        public BitmapImage SmallPluginBitmap
        {
            get { return FrameworkIcons.SendTo32x32 as BitmapImage; }
        }

        public BitmapImage TinyPluginBitmap
        {
            get { return FrameworkIcons.SendTo16x16 as BitmapImage; }
        }

        public string ButtonText
        {
            get { return "Send To"; }
        }

        public IPluginCategory Category
        {
            get { return PluginHelper.Import; }
        }

        public string HelpUrl
        {
            get { return string.Empty; }
        }

        public string Id
        {
            get { return "GaldaLor.Synergy.SentTo"; }
        }

        /// <summary>
        /// IsVisible returns false while IsEnabled returns true, so the plugin stays hidden but is
        /// not disabled.
        /// </summary>
        public bool IsVisible()
        {
            return false;
        }

        public bool IsEnabled()
        {
            return true;
        }

        public string MenuText
        {
            // Reusing ButtonText keeps the menu and button labels identical.
            get { return ButtonText; }
        }

        public string Name
        {
            get { return "Send To"; }
        }

        public string SupportEmailAddress
        {
            get { return string.Empty; }
        }

        public ToolbarCloseButtons ToolbarCloseButtons
        {
            get { return ToolbarCloseButtons.CloseAll; }
        }

        public Version Version
        {
            get { return null; }
        }
    }
}
