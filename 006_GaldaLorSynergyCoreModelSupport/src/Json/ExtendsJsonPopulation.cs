/*
 * Extension forms of the AutoJson child helpers and of IPopulateJsonObject's methods without
 * settings (null settings: a top-level save that includes all children).
 */
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    public static class ExtendsJsonPopulation
    {
        /// <summary>
        /// Lets a sequence of children be saved with call syntax on the sequence itself; settings
        /// go to AutoJson as given, so a null here reaches it as null.
        /// </summary>
        public static JsonArray SaveChildrenToJsonArray<T>(this IEnumerable<T> children, IJsonPopulationSettings settings)
            where T : IPopulateJsonObject
        {
            return AutoJson.SaveChildrenToJsonArray(children, settings);
        }

        /// <summary>
        /// Reads the children stored under propname by way of AutoJson, passing createParentedChild
        /// and settings on unchanged.
        /// </summary>
        public static void LoadChildrenFrom<T>(this JsonObject json, string propname, Func<T> createParentedChild, IJsonPopulationSettings settings)
            where T : IPopulateJsonObject
        {
            AutoJson.LoadChildrenFrom(json, propname, createParentedChild, settings);
        }

        /// <summary>
        /// Calls the interface's own two-argument form with the settings set to null.
        /// </summary>
        public static void SaveStateToJsonObject(this IPopulateJsonObject source, JsonObject json)
        {
            source.SaveStateToJsonObject(json, null);
        }

        /// <summary>
        /// The load counterpart: it also forwards with null settings.
        /// </summary>
        public static void LoadStateFromJsonObject(this IPopulateJsonObject destination, JsonObject json)
        {
            destination.LoadStateFromJsonObject(json, null);
        }
    }
}
