using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// Refuses reports from systems the parsers cannot model: releases before 7.0, which have no
    /// aggregates or flexible volumes, and systems whose report names no model. Code-named builds
    /// (no leading digit) are left to the version mapping and not refused here.
    /// </summary>
    public class RefusesParsingByOntapVersionAndSystemModel
    {
        private static readonly Regex releaseNumber = new Regex(@"^\s*(?<release>\d+)\.");

        private readonly AsupParsingMessenger messenger;
        private readonly Dictionary<string, string> asupDetails;

        public RefusesParsingByOntapVersionAndSystemModel(AsupParsingMessenger messenger, Dictionary<string, string> asupDetails)
        {
            this.messenger = messenger;
            this.asupDetails = asupDetails;
        }

        public void Check()
        {
            string model;
            if (!asupDetails.TryGetValue("sys_model", out model) || string.IsNullOrEmpty(model.Trim()))
                throw messenger.MakeRefusalException("the report names no system model");

            string version;
            if (!asupDetails.TryGetValue("sys_version", out version) || version == null)
                return;

            var match = releaseNumber.Match(version);
            if (match.Success && int.Parse(match.Groups["release"].Value) < 7)
                throw messenger.MakeRefusalException("release {0} on {1} is not supported; 7.0 or later is needed.", version.Trim(), model.Trim());
        }
    }
}
