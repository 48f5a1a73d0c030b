/*
 * Event data carrying the plugin a scenario view switched to; it is set once, at construction.
 */
using System;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
  public class ScenarioViewChangedEventArgs : EventArgs {
    public IPlugin NewPlugin {get; private set; }
    public ScenarioViewChangedEventArgs(IPlugin newPlugin) {
      this.NewPlugin = newPlugin;
    }
  }
}
