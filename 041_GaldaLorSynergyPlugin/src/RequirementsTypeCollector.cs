/*
 * Exported as ICollectRequirementTypes, it indexes every imported IRequirementsType by its
 * RequirementTypeIdentifier. It also imports one fallback type under the contract name LastResort.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    [Export(typeof(ICollectRequirementTypes))]
    public class RequirementsTypeCollector : ICollectRequirementTypes
    {
        private Dictionary<string, IRequirementsType> pluginsByIdentifier;

        [ImportingConstructor]
        public RequirementsTypeCollector([ImportMany] IEnumerable<IRequirementsType> requirementsPlugins)
        {
            // ToDictionary throws if two plugins have the same identifier, and construction fails.
            pluginsByIdentifier = requirementsPlugins.ToDictionary((rp) => rp.RequirementTypeIdentifier, (rp) => rp);
        }


        public IRequirementsType this[string requirementTypeIdentifier]
        {
            // Unlike the PluginCollection indexer, an unknown identifier throws
            // KeyNotFoundException instead of returning null.
            get { return pluginsByIdentifier[requirementTypeIdentifier]; }
        }

        /// <summary>
        /// MEF sets this through the private setter after construction, so it is still null inside
        /// the constructor.
        /// </summary>
        [Import("LastResort", typeof(IRequirementsType))]
        public IRequirementsType PluginOfLastResort { get; private set; }

        public IEnumerator<IRequirementsType> GetEnumerator()
        {
            return pluginsByIdentifier.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return pluginsByIdentifier.Values.GetEnumerator();
        }
    }
}
