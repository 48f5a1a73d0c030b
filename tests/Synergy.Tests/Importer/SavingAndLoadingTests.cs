/*
 * Builds a small ASUP search result by hand: two systems under one query, each with one found ASUP
 * carrying sample sections. It turns the first ASUP into a portfolio data node and parses that
 * node back. The node must hold the chosen system and ASUP as user selections, and a parsed model
 * with controllers from both hosts once the partner link is set. Parsing must restore every found
 * ASUP with its system row and section text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.galdalor.pelnevan.synergy.pluginAPI;
using com.galdalor.pelnevan.synergy.plugins.importer;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Tests.Asup;
using Xunit;

namespace GaldaLor.Synergy.Tests.Importer
{
    /// <summary>
    /// The ASUP importer's portfolio entry (the importer plug-in's SavingAndLoading): the query, system and ASUP
    /// chosen, the gzipped search results with their sections, and the parsed portable model.
    /// </summary>
    public class SavingAndLoadingTests
    {
        [Fact]
        public void APortfolioEntryKeepsTheChosenAsupItsSectionsAndTheParsedModel()
        {
            var results = new AsupSearchResults();
            // Both systems hang off this single query row.
            var query = results.SearchQuery.FindOrCreateSearchQueryRow("filer01");
            var asup = AddAsup(results, query, "filer01", "0118059971", "AE1", AsupSamples.Filer01());
            AddAsup(results, query, "filer02", "0118059813", "AE2", AsupSamples.Filer02());
            // Links the first ASUP to the second by identifier. The model check below expects
            // controllers from both hosts.
            asup.MatchingPartnerAsupIdentifier = "AE2";

            MyPortfolioDataRootNode node = SavingAndLoading.BuildMyPortfolioDataRootNode(new AsupViewerPlugin(), asup, null);

            // The second argument false limits the lookup to direct children.
            var system = node.UserSelections.FindChildNodeByType("system", false);
            Assert.Equal("Selected System: filer01 (0118059971)", system.Label);
            Assert.Equal("0118059971", system.TextData);
            Assert.Equal("AE1", node.UserSelections.FindChildNodeByType("asup", false).TextData);
            Assert.Equal(new[] { "filer01", "filer02" }, node.Model.Controller.Select(c => c.Name).OrderBy(n => n));

            // Parsing restores the whole search result set, not only the chosen ASUP, so both
            // identifiers come back.
            var loaded = SavingAndLoading.ParseMyPortfolioDataRootNode(node).SearchResults;
            Assert.Equal(new[] { "AE1", "AE2" }, loaded.FoundAsup.Select(a => a.AsupIdentifier).OrderBy(a => a));
            var reloaded = loaded.FoundAsup.FindByAsupIdentifier("AE1");
            Assert.Equal("filer01", reloaded.FoundSystemRow.HostName);
            // The section text must come through compression and parsing unchanged.
            Assert.Equal(AsupSamples.Filer01()["SYSCONFIG-A"], reloaded.Contents.SectionContents["SYSCONFIG-A"]);
        }

        /// <summary>
        /// Adds one system row and one ASUP row under the query. After the ASUP row is in
        /// FoundAsup, each sample section is written into it through the row's indexer by section
        /// name.
        /// </summary>
        private static AsupSearchResults.FoundAsupRow AddAsup(AsupSearchResults results, AsupSearchResults.SearchQueryRow query,
                                                              string host, string systemId, string asupId, Dictionary<string, string> sections)
        {
            var system = results.FoundSystem.NewFoundSystemRow();
            system.SYS_ID = systemId;
            system.SYSTEM_ID = systemId;
            system.HostName = host;
            system.QueryRow = query;
            results.FoundSystem.AddFoundSystemRow(system);

            var asup = results.FoundAsup.NewFoundAsupRow();
            asup.AsupIdentifier = asupId;
            asup.FoundSystemRow = system;
            asup.Date = new DateTime(2026, 12, 11);
            results.FoundAsup.AddFoundAsupRow(asup);
            foreach (var section in sections)
                asup[section.Key] = section.Value;
            return asup;
        }
    }
}
