/*
 * Parses the hand-made sections from AsupSamples and checks what comes out. One test fills the
 * portable model from one controller's sections. Others check that a missing serial key or a
 * wrapped SYSCONFIG-A line fails, and that a takeover or an old release is refused. The rest run
 * the sanity checks on one controller alone and on a pair. A parser adds to its results on each
 * Parse call, so the pair tests parse both controllers with one parser before calling Check.
 */
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing;
using GaldaLor.Synergy.Asup.Parsing.SanityChecks;
using Xunit;

namespace GaldaLor.Synergy.Tests.Asup
{
    /// <summary>
    /// ASUP sections parsed into the portable model (AsupParser), and what the parsers and sanity
    /// checks refuse. (AsupToSMParser's ScenarioModel needs WindowsBase's weak event managers,
    /// which Mono does not implement, so the scenario-model path is not run here.)
    /// </summary>
    public class AsupParsingTests
    {
        [Fact]
        public void SectionsOfAControllerFillThePortableModel()
        {
            var parser = new AsupParser();
            parser.Parse(AsupSamples.Contents("AE1", AsupSamples.Filer01()));

            var model = parser.PortableModel;
            Assert.Equal("filer01", parser.SendingController.Name);
            // Only filer01's sections are parsed, so filer02 can only come from the partner fields
            // that name it.
            Assert.Equal(new[] { "filer01", "filer02" }, model.Controller.Select(c => c.Name).OrderBy(n => n));
            Assert.Equal("FAS3240", model.StorageSystem.Single().ImportedModel);
            Assert.Equal(new[] { "aggr0" }, model.Aggregate.Select(a => a.Name));
            Assert.Equal(new[] { "vol0", "vol1" }, model.Volume.Select(v => v.Name).OrderBy(n => n));
            // The sample has four drives: three RAID rows (dparity, parity, data) and one spare.
            // OrderBy sorts the roles alphabetically.
            Assert.Equal(new[] { "data", "dparity", "parity", "spare" }, model.DiskDrive.Select(d => d.Role).OrderBy(r => r));
            Assert.All(model.DiskDrive, d => Assert.Equal("X278_HVIPC146F15", d.ImportedModelIdentifier));
            // The RAID group gets the three non-spare rows, bays 0 to 2, that SYSCONFIG-R lists
            // under rg0.
            Assert.Equal(3, model.RaidGroup.Single().GetDiskDriveRows().Length);
            // Missing sections are reported, not fatal.
            Assert.Contains(parser.Messenger.Messages, m => m.Message == "VOL-STATUS is missing.");
        }

        [Fact]
        public void AsupInfoWithoutASerialNumberFailsParsing()
        {
            var sections = AsupSamples.Filer01();
            // The line is removed together with its newline, so the key is absent rather than
            // present with an empty value.
            sections["asup_info"] = sections["asup_info"].Replace("sys_serialno:30010781\n", string.Empty);

            var failure = Assert.Throws<ParsingFailureException>(() => new AsupParser().Parse(AsupSamples.Contents("AE1", sections)));
            Assert.Equal("required key not found in asup_info (sys_serialno)", failure.ShortMessage);
        }

        [Fact]
        public void WrappedSysconfigLinesFailParsing()
        {
            var sections = AsupSamples.Filer01();
            // This splits the partner ID onto its own line. The parser throws a failure here, not
            // a refusal.
            sections["SYSCONFIG-A"] = sections["SYSCONFIG-A"].Replace("partner ID: ", "partner ID:\n");

            Assert.Throws<ParsingFailureException>(() => new AsupParser().Parse(AsupSamples.Contents("AE1", sections)));
        }

        [Fact]
        public void SystemsInTakeoverOrOnOldReleasesAreRefused()
        {
            var takeover = AsupSamples.Filer01();
            // The takeover case also drops asup_info, so the refusal comes from the notice
            // appended to SYSCONFIG-A.
            takeover.Remove("asup_info");
            takeover["SYSCONFIG-A"] += "This system has been taken over by filer02\n";
            Assert.Throws<ParsingRefusalException>(() => new AsupParser().Parse(AsupSamples.Contents("AE1", takeover)));

            var old = AsupSamples.Filer01();
            // Only the release number changes. The refusal message must name it.
            old["asup_info"] = old["asup_info"].Replace("sys_version:8.1.2", "sys_version:6.5.3");
            var refusal = Assert.Throws<ParsingRefusalException>(() => new AsupParser().Parse(AsupSamples.Contents("AE1", old)));
            Assert.Contains("6.5.3", refusal.ShortMessage);
        }

        [Fact]
        public void SanityChecksPassAPairAndRefuseOneControllerWithoutItsPartnersAsup()
        {
            var alone = new AsupParser();
            alone.Parse(AsupSamples.Contents("AE1", AsupSamples.Filer01()));
            // filer02 is known only by name, so Check finds no aggregates, volumes or drives for
            // it. It joins the three problems with "; " into one failure and logs each one as an
            // Error message.
            var failure = Assert.Throws<ParsingFailureException>(() => new SanityChecksAsupParsingResults(alone).Check());
            Assert.Equal("sanity check: no aggregates for controller filer02; no volumes for filer02; no disk drives for controller filer02", failure.ShortMessage);
            Assert.Equal(3, alone.Messenger.Messages.Count(m => m.Level == AsupParsingMessage.WarningLevel.Error));

            var pair = new AsupParser();
            pair.Parse(AsupSamples.Contents("AE1", AsupSamples.Filer01()));
            pair.Parse(AsupSamples.Contents("AE2", AsupSamples.Filer02()));
            new SanityChecksAsupParsingResults(pair).Check();
            // Eight drives means four from each filer.
            Assert.Equal(8, pair.PortableModel.DiskDrive.Count);
        }

        [Fact]
        public void SanityChecksReportADriveWithAnOddModelAndNoShelfAsAFailure()
        {
            // A catalogue-sized drive (144GB, 15k) that reports its vendor model instead of an
            // X-number; no section of these samples puts the drives on a shelf.
            var filer01 = AsupSamples.Filer01();
            // This changes only the model text on the line of serial AA3KS6BN3 (bay 3, the spare).
            // The serial stays, so the message can name it.
            filer01["SYSCONFIG-A"] = filer01["SYSCONFIG-A"].Replace("X278_HVIPC146F15 NA02 136.0GB 520B/sect (AA3KS6BN3)", "HUC101212CSS600 NA02 136.0GB 520B/sect (AA3KS6BN3)");
            // Replace changes every occurrence, so all four drive rows in filer01's SYSCONFIG-R
            // get the new used size.
            filer01["SYSCONFIG-R"] = filer01["SYSCONFIG-R"].Replace("136000/278528000", "133209/272812500");

            var pair = new AsupParser();
            pair.Parse(AsupSamples.Contents("AE1", filer01));
            pair.Parse(AsupSamples.Contents("AE2", AsupSamples.Filer02()));
            var failure = Assert.Throws<ParsingFailureException>(() => new SanityChecksAsupParsingResults(pair).Check());
            // StartsWith checks only the fixed text. The drive's details follow inside the
            // parentheses.
            Assert.StartsWith("sanity check: Drive model identifier doesn't look right (", failure.ShortMessage);
            Assert.Contains("serial: AA3KS6BN3", failure.ShortMessage);
        }
    }
}
