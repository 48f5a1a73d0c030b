/*
 * Connects a newly created workspace view to its view model and to the plugin host's saved state.
 * WireAndReturnView deserializes settings from the owner's XML string, or starts with defaults
 * when there is none, and every SettingChanged event writes them back. It reports usage to the
 * owner whenever the result summary's capacity changes. Reading AggregateDialogHandler.Instance
 * registers the dialog mediator callbacks. The settings and owner live in static fields, so the
 * most recent call decides which owner the capacity-based usage reports reach.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.StorageWorkBench.Model;
using GaldaLor.Synergy.StorageWorkBench.View;
using GaldaLor.Synergy.StorageWorkBench.ViewModel;

namespace GaldaLor.Synergy.StorageWorkBench
{
    public static class StorageWorkBenchBehaviorFactory
    {
        private static StorageWorkbenchSettings mySetting;
        private static IPluginContext pluginOwner;

        /// <summary>
        /// Holds the settings and owner in static fields, so opening a second view replaces those
        /// used by earlier views when they report usage.
        /// </summary>
        public static void WireAndReturnView(SWBWorkspaceView mainView, StorageWorkBenchPlugin myPlugin, ScenarioModel scenarioModel, IPluginContext owner)
        {
            var stp = Stopwatch.StartNew();

            pluginOwner = owner;

            var serializer = new XmlSerializer(typeof(StorageWorkbenchSettings));
            if (owner.SerializedPluginState != null)
            {
                // Input that contains a DTD is rejected, and with no resolver, external references
                // are not fetched.
                var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                // Malformed or mismatched XML makes Deserialize throw InvalidOperationException,
                // which propagates to the caller.
                mySetting = (StorageWorkbenchSettings)serializer.Deserialize(XmlReader.Create(new StringReader(owner.SerializedPluginState), readerSettings));
            }
            else
            {
                mySetting = new StorageWorkbenchSettings();
            }
            // The local copy lets the lambda save the settings object it was attached to, even
            // after a later call reassigns mySetting.
            var settings = mySetting;
            mySetting.SettingChanged += (sender, e) => SaveSetting(settings, owner);

            var viewModel = new SWBWorkspaceViewModel(scenarioModel, mySetting);
            viewModel.ResultSummary.PropertyChanged += PropertyChanged;
            mainView.DataContext = viewModel;

            // Only the side effect matters: the first read constructs the handler and registers
            // its mediator callbacks, and later reads return the same instance.
            AggregateDialogHandler aggregateDialogHandler = AggregateDialogHandler.Instance;

            stp.Stop();
        }

        /// <summary>
        /// These settings are used to save the last chosen parameters by the user and restored when the page is refreshed
        /// </summary>
        private static void PerserveSetting(object sender, PropertyChangedEventArgs e) 
        {
            // Writes to the owner captured by the latest WireAndReturnView call.
            SaveSetting(mySetting, pluginOwner);
        }

        /// <summary>
        /// Serializes the whole settings object to an XML string and replaces the owner's stored
        /// state with it.
        /// </summary>
        private static void SaveSetting(StorageWorkbenchSettings setting, IPluginContext owner)
        {
            var serializer = new XmlSerializer(typeof(StorageWorkbenchSettings));
            var writer = new StringWriter();
            serializer.Serialize(writer, setting);
            owner.SerializedPluginState = writer.ToString();
            writer.Close();
        }

        public static void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property change on the summary is ignored.
            if (e.PropertyName == "TotalCapacity_TiB")
            {
                ResultSummaryViewModel rslSummary = sender as ResultSummaryViewModel;
                // A sender that is not a ResultSummaryViewModel produces an empty usage string
                // instead of an exception.
                string PluginUsedData = rslSummary == null ? string.Empty : rslSummary.model.GetMetricsSystemsCompositionDataString();
                // Uses the static owner, so summaries from earlier views report to the owner of
                // the latest view.
                pluginOwner.PluginUsed(PluginUsedData);
            }
        }
    }
}
