/*
 * Runs searches and loads against an AsupNodeServer that serves a temporary folder. Each server
 * test points the Importer/Server setting at the server's base URL. The setting is snapshotted
 * when the class is built, then restored and the folder deleted in Dispose. The collection
 * attribute makes these tests run one at a time with the others that change SynergySettings. The
 * folder tests skip the server and give ProvidesAsupSectionContentFromFolder to the partner check
 * and the loader.
 */
using System;
using System.IO;
using System.Linq;
using AsupNode;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Parsing;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Tests.Common;
using Xunit;

namespace GaldaLor.Synergy.Tests.Asup
{
    /// <summary>
    /// Searching the ASUP repository (the AsupNode stand-in on 127.0.0.1, reached through the
    /// Importer/Server setting), loading a system's sections from it or from folders, and parsing
    /// what was loaded.
    /// </summary>
    [Collection("SynergySettings")]
    public class AsupWranglerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder name and no
        /// files are shared.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "synergy-asup-" + Guid.NewGuid().ToString("N"));
        private readonly SettingsSnapshot settings = new SettingsSnapshot("Importer/Server");

        public void Dispose()
        {
            settings.Restore();
            // The delete is recursive. Directory.Delete throws if the folder is missing, and every
            // test here creates it.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Each folder name is used as an ASUP identifier. AE1001 and AE1002 are filer01's weekly
        /// ASUPs, AE1003 is a later user-triggered one from filer01, and AE2002 is filer02's weekly
        /// one.
        /// </summary>
        private void WriteRepository()
        {
            var older = AsupSamples.Filer01();
            older["asup_info"] += "asup_subject:HA Group Notification (WEEKLY_LOG) INFO\nasup_gen_date:2026-12-04T01:00:00\n";
            AsupSamples.WriteFolder(Path.Combine(folder, "AE1001"), older);
            var newer = AsupSamples.Filer01();
            newer["asup_info"] += "asup_subject:HA Group Notification (WEEKLY_LOG) INFO\nasup_gen_date:2026-12-11T01:00:00\n";
            AsupSamples.WriteFolder(Path.Combine(folder, "AE1002"), newer);
            var triggered = AsupSamples.Filer01();
            triggered["asup_info"] += "asup_subject:USER_TRIGGERED (test) INFO\nasup_gen_date:2026-12-12T01:00:00\n";
            AsupSamples.WriteFolder(Path.Combine(folder, "AE1003"), triggered);
            var partner = AsupSamples.Filer02();
            partner["asup_info"] += "asup_subject:HA Group Notification (WEEKLY_LOG) INFO\nasup_gen_date:2026-12-11T01:05:00\n";
            AsupSamples.WriteFolder(Path.Combine(folder, "AE2002"), partner);
        }

        [Fact]
        public void SearchFindsTheSystemAndItsWeeklyAsupsThenLoadsAndParsesTheLatest()
        {
            WriteRepository();
            using (var server = new AsupNodeServer(folder))
            {
                server.Start();
                SynergySettings.Instance.SetValue("Importer", "Server", server.BaseUrl);

                var results = new CoordinatesOverallAsupSearchProcess().SearchForSystemAndAsups("filer01", string.Empty, () => false);

                var system = results.FoundSystem.Single();
                Assert.Equal("filer01", system.HostName);
                Assert.True(system.Partner);
                // LastSeen is the day of AE1002, the newer weekly ASUP, with its 01:00 time
                // dropped. AE1003, although a day later, does not count.
                Assert.Equal(new DateTime(2026, 12, 11), system.LastSeen);
                // Only the two weekly ASUPs are found. AE1003 has a USER_TRIGGERED subject, and
                // AE2002 belongs to filer02.
                Assert.Equal(new[] { "AE1001", "AE1002" }, system.GetFoundAsupRows().Select(a => a.AsupIdentifier).OrderBy(a => a));

                // Ordering by Date picks AE1002.
                var latest = system.GetFoundAsupRows().OrderByDescending(a => a.Date).First();
                var loader = new LoadsAsupSectionsViaProvidersAndReportsProgress();
                // The fetch URL is the REST base, then "fetch", then the ASUP identifier.
                loader.AddConfiguredProvider(new ProvidesAsupSectionContentFromRepository(
                    string.Format("{0}/{1}/{2}", new MakesRawRequestsToTheAsupRestApi().AsupRestApiBaseUrl, "fetch", latest.AsupIdentifier), latest.Subject, latest.Date));
                var loaded = 0;
                // Each report overwrites the count, so the value left is the last one reported.
                loader.ProgressReported += (sender, e) => loaded = e.NumberOfSectionsLoaded;
                // ConvertLoaderResults is expected to return one AsupContents here, since only one
                // provider was added.
                var contents = AsupSearchAndParseControl.ConvertLoaderResults(loader.Load(new AsupSectionFilterOptions
                {
                    SkipOptions = SectionSkipOptions.SkipEventLogDetail,
                    SpecifiedSections = KnowsWhichAsupSectionsWeNeedForParsing.DefaultRequiredSections
                })).Single();

                // An ordinal sort puts the upper-case names before "asup_info". The list shows
                // that exactly the five sample sections were loaded.
                Assert.Equal(new[] { "AGGR-STATUS-V", "SYSCONFIG-A", "SYSCONFIG-D", "SYSCONFIG-R", "asup_info" }, contents.SectionContents.Keys.OrderBy(k => k, StringComparer.Ordinal));
                Assert.Equal(5, loaded);
                var parser = new AsupParser();
                parser.Parse(contents);
                Assert.Equal("filer01", parser.SendingController.Name);
                Assert.Equal(new[] { "vol0", "vol1" }, parser.PortableModel.Volume.Select(v => v.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public void ASearchForSeveralSavedSerialsFindsEachOfTheSystems()
        {
            WriteRepository();
            using (var server = new AsupNodeServer(folder))
            {
                server.Start();
                SynergySettings.Instance.SetValue("Importer", "Server", server.BaseUrl);

                // The two serials, separated by a semicolon with search type "SavedSerials",
                // should return one system for each.
                var results = new CoordinatesOverallAsupSearchProcess().SearchForSystemAndAsups("30010781;30010782", "SavedSerials", () => false);

                Assert.Equal(new[] { "filer01", "filer02" }, results.FoundSystem.Select(s => s.HostName).OrderBy(h => h));
                // A finder made without a result object of its own searches the same way.
                Assert.Equal("filer02", new FindsSystemsUsingRestApi().Search("30010782", "SavedSerials").Single()["HostName"]);
            }
        }

        [Fact]
        public void FoldersOfAPairAreCheckedAsPartnersAndParsedIntoOneModel()
        {
            var first = AsupSamples.WriteFolder(Path.Combine(folder, "filer01"), AsupSamples.Filer01());
            // This extra file is a section that SkipEventLogDetail must leave out when loading.
            File.WriteAllText(Path.Combine(first, "EMS-LOG-FILE.txt"), "event log");
            var second = AsupSamples.WriteFolder(Path.Combine(folder, "filer02"), AsupSamples.Filer02());
            var providers = new ProvidesAsupSectionContent[] { new ProvidesAsupSectionContentFromFolder(first), new ProvidesAsupSectionContentFromFolder(second) };

            // The pair matches because each folder's asup_info names the other as p0_hostname.
            Assert.True(new EnsuresSelectedAsupsIncludePartnersAndMatch(providers).MatchOK);

            var loader = new LoadsAsupSectionsViaProvidersAndReportsProgress();
            foreach (var provider in providers)
                loader.AddConfiguredProvider(provider);
            var parser = new AsupParser();
            // No SpecifiedSections are given here, so only the skip option limits what is loaded.
            foreach (var contents in AsupSearchAndParseControl.ConvertLoaderResults(loader.Load(new AsupSectionFilterOptions { SkipOptions = SectionSkipOptions.SkipEventLogDetail })))
            {
                Assert.DoesNotContain("EMS-LOG-FILE", contents.SectionContents.Keys);
                parser.Parse(contents);
            }

            Assert.Equal(new[] { "aggr0", "aggr1" }, parser.PortableModel.Aggregate.Select(a => a.Name).OrderBy(n => n));
            // Both controllers' sections end up in a single storage system.
            Assert.Single(parser.PortableModel.StorageSystem);
        }

        [Fact]
        public void AFolderWhosePartnerNamesAnotherSystemDoesNotMatch()
        {
            var first = AsupSamples.WriteFolder(Path.Combine(folder, "filer01"), AsupSamples.Filer01());
            var stranger = AsupSamples.Filer02();
            // Only filer02's partner name changes. Its partner ID still points at filer01, but
            // that is not enough for a match.
            stranger["asup_info"] = stranger["asup_info"].Replace("p0_hostname:filer01", "p0_hostname:filer09");
            var second = AsupSamples.WriteFolder(Path.Combine(folder, "filer02"), stranger);

            var check = new EnsuresSelectedAsupsIncludePartnersAndMatch(new ProvidesAsupSectionContent[]
            {
                new ProvidesAsupSectionContentFromFolder(first), new ProvidesAsupSectionContentFromFolder(second)
            });

            Assert.False(check.MatchOK);
        }
    }
}
