/*
 * Gives one plugin its settings, its serialized state, entitlement checks and metrics logging, and
 * lets the host drive that plugin. The state is kept in the scenario model as a PreservedToolState
 * matched by plugin Id, and it is created on the first write. Host requests raise the Closing,
 * AddSystems and SaveState events, then read the handlers' answer back from the event args.
 */
using System;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using System.Linq;
using System.Web;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility {
public class PluginContext : IPluginContext, IControlPlugins {
  readonly IMaintainPluginSettings settings;
  readonly IPlugin plugin;
  ScenarioModel model;
  /// <summary>
  /// Lets PluginUsed log only once for each context instance.
  /// </summary>
  bool isPluginUsedYet;


  #region events
  public event EventHandler<PluginClosingEventArgs> Closing;
  public event EventHandler<PluginShouldAddSystemsEventArgs> AddSystems;
  public event EventHandler<PluginShouldSaveStateEventArgs> SaveState;
  public event EventHandler<PluginSavingStateEventArgs> PluginSavingStateChanged;
  #endregion

  public PluginContext(IMaintainPluginSettings settings, IPlugin plugin, ScenarioModel model) {
    this.plugin = plugin;
    this.model = model;
    this.settings = settings;
    isPluginUsedYet = false;
  }

  #region IPluginContext Members


  IMaintainPluginSettings IPluginContext.PluginSettings => settings;

  string IPluginContext.SerializedPluginState {
    get { return GetSerializedState(); }
    set { SetSerializedState(value); }
  }

  #region State management



  /// <summary>
  /// Returns null when the model holds no state for this plugin; SingleOrDefault throws if more
  /// than one state has the same Id.
  /// </summary>
  PreservedToolState FindPreservedToolState() {
    return model.PreservedToolStates.SingleOrDefault(p => p.PluginId == plugin.Id);
  }

  string GetSerializedState() {
    var toolState = FindPreservedToolState();
    // A plugin that never stored anything reads null.
    return toolState != null ? toolState.SerializedState : null;
  }

  void SetSerializedState(string data) {
    var toolState = FindPreservedToolState();
    // The first write creates a state stamped with the plugin's version and adds it to the model;
    // later writes overwrite SerializedState.
    if (toolState == null) {
      toolState = new PreservedToolState(plugin.Id, PluginHelper.GetPluginVersion(plugin));
      model.Add(toolState);
    }
    toolState.SerializedState = data;
  }
  #endregion

  /// <summary>
  /// Without subscribers the report is dropped.
  /// </summary>
  public void ReportPluginSavingState(bool isPluginReadyForSaving) {
    if (PluginSavingStateChanged != null) {
      var pluginSavingStateArgs = new PluginSavingStateEventArgs(isPluginReadyForSaving);
      PluginSavingStateChanged(this, pluginSavingStateArgs);
    }
  }


  bool IPluginContext.IsEntitlementValid(string entitlement) {
    return SynergyUserCredentials.Instance.Entitlements.IsEntitlemntValid(entitlement);
  }

  bool IPluginContext.IsFrameworkInDevelopmentMode => ModCommon.DeveloperFlag;

  void IPluginContext.LogMetrics(int pluginMetricSubCode, string data) {
    // The data is URL-encoded before logging, so "a b&c" is logged as "a+b%26c".
    var encodedData = HttpUtility.UrlEncode(data);
    SynergyMetricsLog.Instance.Log(plugin.Id, 7, pluginMetricSubCode, encodedData);
  }

  #endregion

  #region IControlPlugins Members
  bool IControlPlugins.WarnClosingAndGetCancellation(bool forced) {
    if (Closing != null) {
      // Each handler gets its own args and is called separately, so the first handler that sets
      // Cancel stops the rest; true means the close was cancelled.
      foreach (var invocation in Closing.GetInvocationList()) {
        var args = new PluginClosingEventArgs(forced);
        invocation.DynamicInvoke(this, args);

        if (args.Cancel) return true; //stop and return
      }
    }

    return false;
  }

  bool IControlPlugins.RequestAddSystemsAndGetFailure(bool replacing) {
    if (AddSystems != null) {
      var args = new PluginShouldAddSystemsEventArgs(replacing);
      // All handlers share one args object, so Failed reflects whatever the handlers left in it.
      // With no subscriber the method reports no failure.
      AddSystems(this, args);
      return args.Failed;
    }

    return false;
  }

  bool IControlPlugins.RequestSave() {
    if (SaveState != null) {
      var args = new PluginShouldSaveStateEventArgs();
      SaveState(this, args);
      // True means a handler cancelled the save; false also when nobody handles SaveState.
      return args.Cancelled;
    }

    return false;
  }

  #endregion

  /// <summary>
  /// Only the first call logs and returns the logger's result; every later call returns false
  /// without logging.
  /// </summary>
  public bool PluginUsed(string data) {
    if (!isPluginUsedYet) {
      isPluginUsedYet = true;

      return SynergyMetricsLog.Instance.Log(plugin.Id, 10, 0, data);
    }

    return false;
  }
}
}
