/*
 * Runs ImporterModel against a small IPluginContext that gives each instance its own plug-in
 * settings. Saved system lists written through one model are read back by a new model on the same
 * context, so what is checked is what reached the settings, not the model's own memory. The second
 * test raises the host's AddSystems event directly and reads the outcome from the event arguments.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Importer.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using Xunit;

namespace GaldaLor.Synergy.Tests.Importer
{
    /// <summary>
    /// The Importer's model without a scenario: saved system lists kept in the plug-in settings,
    /// and the host's add-systems request with no parsed model waiting. (Adding a parsed model to a
    /// ScenarioModel, with the replace/rename question on a name clash, needs model objects, whose
    /// BelongsToModel constructor uses WindowsBase's weak event managers that Mono does not
    /// implement, so that path is not run here.)
    /// </summary>
    public class ImporterModelTests
    {
        [Fact]
        public void SavedSystemListsComeBackFromThePluginSettingsUnselected()
        {
            var context = new Context();
            var model = new ImporterModel(context, null);
            var saved = new SavedImportedSystems { Name = "lab", Selected = true };
            saved.SystemDetails.Add(new SavedSystemDetail { SerialNo = "30010781", HostName = "filer01", Model = "FAS3240", Selected = true });

            model.SaveImportedSystem(saved);

            // Both Selected flags were saved as true and come back false, so selection is not part
            // of what is kept.
            var reloaded = new ImporterModel(context, null).SavedImportedSystems.Single();
            Assert.Equal("lab", reloaded.Name);
            Assert.False(reloaded.Selected);
            var detail = reloaded.SystemDetails.Single();
            Assert.Equal(new[] { "30010781", "filer01", "FAS3240" }, new[] { detail.SerialNo, detail.HostName, detail.Model });
            Assert.False(detail.Selected);

            // RemoveImportedSystem is called with no argument and leaves no saved list at all, as
            // the fresh model below shows.
            model.RemoveImportedSystem();
            Assert.Empty(new ImporterModel(context, null).SavedImportedSystems);
        }

        [Fact]
        public void AddSystemsFromTheHostFailsWhileNoParsedModelWaits()
        {
            var context = new Context();
            // Built only for its side effect: its constructor has to subscribe to AddSystems.
            // Without a subscriber, RaiseAddSystems would invoke a null delegate and throw
            // NullReferenceException.
            new ImporterModel(context, null);

            var args = new PluginShouldAddSystemsEventArgs(false);
            context.RaiseAddSystems(args);

            Assert.True(args.Failed);
        }

        private class Context : IPluginContext
        {
            private readonly IMaintainPluginSettings settings;

            public Context()
            {
                var factory = new PluginSettingsFactory();
                ((INeedInitializationAtLaunch)factory).Initialize();
                // The GUID suffix gives each Context its own settings store, so lists saved in one
                // test never show up in another. Models built on the same Context share it.
                settings = factory.GetSettingsForPlugin("Tests.Importer." + Guid.NewGuid().ToString("N"));
            }

            /// <summary>
            /// Only AddSystems is raised in these tests; the other events are here to satisfy
            /// IPluginContext.
            /// </summary>
            public event EventHandler<PluginClosingEventArgs> Closing;
            public event EventHandler<PluginShouldAddSystemsEventArgs> AddSystems;
            public event EventHandler<PluginShouldSaveStateEventArgs> SaveState;
            public event EventHandler<PluginSavingStateEventArgs> PluginSavingStateChanged;

            public void RaiseAddSystems(PluginShouldAddSystemsEventArgs args)
            {
                // There is no null check, so a model must already be subscribed when this is
                // called.
                AddSystems(this, args);
            }

            public string SerializedPluginState { get; set; }
            /// <summary>
            /// Every model built on this context gets the same settings object, which is what lets
            /// the reload checks see earlier saves.
            /// </summary>
            public IMaintainPluginSettings PluginSettings { get { return settings; } }
            /// <summary>
            /// Fixed answers: no entitlement is valid, development mode is off, and metrics and
            /// saving-state reports are dropped.
            /// </summary>
            public bool IsEntitlementValid(string entitlement) { return false; }
            public bool IsFrameworkInDevelopmentMode { get { return false; } }
            public void LogMetrics(int pluginMetricSubCode, string data) { }
            public void ReportPluginSavingState(bool isPluginReadyForSaving) { }
            public bool PluginUsed(string data) { return false; }
        }
    }
}
