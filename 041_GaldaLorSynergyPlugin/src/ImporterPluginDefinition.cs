/*
 * Builds itself through MEF when constructed, gathering the importer plugin and the parts that
 * take its results. The constructor passes this instance to a SynergyPartsComposer, which fills
 * the Import properties. If no export matches the required Importer, a CompositionException is
 * raised; it is traced and swallowed, so the object still exists but some imports may be unset.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;

using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    public class ImporterPluginDefinition
    {
        [Import(typeof(IAccessImporterPlugin))]
        public IAccessImporterPlugin Importer { get; set; }

        /// <summary>
        /// No part in the tree receives SEA or SDS4 results yet, so these two stay null rather
        /// than failing the whole composition.
        /// </summary>
        [Import(typeof(IGetImporterPluginResultsSEA), AllowDefault = true)]
        public IGetImporterPluginResultsSEA ISEA { get; set; }

        [Import(typeof(IGetImporterPluginResultsSDS4), AllowDefault = true)]
        public IGetImporterPluginResultsSDS4 ISDS4 { get; set; }

        /// <summary>
        /// ImportMany collects every matching export, so this is empty rather than a failure when
        /// there are none.
        /// </summary>
        [ImportMany(typeof(IGetImporterPluginResultsSDS))]
        public IEnumerable<IGetImporterPluginResultsSDS> ISDS { get; set; }

        public ImporterPluginDefinition()
        {
            var composer = new SynergyPartsComposer();
            try
            {
                composer.ComposeParts(this);
            }
            catch (CompositionException)
            {
                Trace.TraceError("cannot compose Importer plugin");
            }

        }

    }
}
