/*
 * Holds an empty command binding collection and the plugin context it was built with. It exposes a
 * CloseDialogBox command that the owner assigns.
 */
using System.Runtime.CompilerServices;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Core.Aspects;
using  GaldaLor.Synergy.Importer.Model;
using System.Windows.Input;
using GaldaLor.Synergy.Plugin.Interfaces;


namespace GaldaLor.Synergy.Importer.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class ImporterViewModel
    {
        
        private readonly CommandBindingCollection commandBindings;
        private IPluginContext pluginOwner;
        
        public ImporterViewModel(IPluginContext context)
        {
            commandBindings = new CommandBindingCollection();
           pluginOwner = context;
        }

        public GaldaLor.Synergy.Core.ViewModelSupport.ComposableCommand CloseDialogBox { get; set; }

        public CommandBindingCollection CommandBindings
        {
            get { return commandBindings; }
        }

        /// <summary>
        /// Runs the owner-assigned close command with a null parameter, or does nothing while that
        /// command is unset.
        /// </summary>
        private void CloseDialog()
        {
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }
        
    }
}
