/*
 * Records one plugin tool run: the plugin id and version are fixed when the object is built, a
 * serialized state string can be set at any time afterwards, and two string-to-string maps hold
 * the run's named inputs and outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Things.Interfaces;
using GaldaLor.Synergy.Model.Things.Json.Converters;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// This class represents the state kept from the inputs and outputs of a plugin tool's execution.
    /// </summary>
    [Serializable]
    public class PreservedToolState : BelongsToScenario
    {
        private string plugId;
        private Version pluginVersion;
        private string serializedState;

        /// <summary>
        /// Both maps start empty and are replaced with new empty maps by the constructor; callers
        /// fill them through Inputs and Outputs.
        /// </summary>
        private Dictionary<string, string> inputs = new Dictionary<string, string>();
        private Dictionary<string, string> outputs = new Dictionary<string, string>();

        public PreservedToolState(string pluginId, Version pluginVersion)
        {
            plugId = pluginId;
            this.pluginVersion = pluginVersion;
            inputs = new Dictionary<string, string>();
            outputs = new Dictionary<string, string>();
        }


        public Version PluginVersion
        {
	        get
	        { 
		        return pluginVersion;
	        }
        }

        public string PluginId
        {
	        get
	        { 
		        return plugId;
	        }
        }

        public String SerializedState
        {
            get
            {
                return serializedState;
            }
            set
            {
                serializedState = value;
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so adding or removing entries here changes this
        /// state directly; there is no setter to swap it for another map.
        /// </summary>
        public Dictionary<string, string> Inputs
        {
            get
            {
                return inputs;
            }
        }

        public Dictionary<string, string> Outputs
        {
            get
            {
                return outputs;
            }
        }
    }
}
