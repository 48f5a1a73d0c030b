using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    /// <summary>
    /// vol status laid out one item per line (no "Volume State Status Options" heading): the
    /// volume name and state, then its status words, options, UUID and containing aggregate,
    /// then the autodelete and autosize blocks, until the Hybrid Cache block.
    /// </summary>
    public static class VolStatusFormat2
    {
        /// <summary>
        /// "vol0 online" (the line is trimmed first).
        /// </summary>
        public static readonly Regex LookForVolumeNameAndState
            = new Regex(@"^(?<vol>\S+)\s+(?<state>online|restricted|iron_restricted|offline)\b");

        /// <summary>
        /// "raid_dp, flex": comma-separated lowercase words with no '='.
        /// </summary>
        public static readonly Regex LookForVolumeStatus
            = new Regex(@"^\s*(?<status>([a-z0-9_-]+,\s*)*[a-z0-9_-]+),?\s*$");

        /// <summary>
        /// "root, nosnap=off, nosnapdir=off,": a comma-separated list holding at least one
        /// key=value pair.
        /// </summary>
        public static readonly Regex LookForVolumeOptions
            = new Regex(@"^\s*(?<options>([^\s,=:]+(=[^\s,]*)?,\s*)*[^\s,=:]+=[^\s,]*(,\s*[^\s,=:]+(=[^\s,]*)?)*),?\s*$");

        /// <summary>
        /// A line that only continues the list before it: words or key=value pairs.
        /// </summary>
        public static readonly Regex LookForVolumeStatusOrOptions
            = new Regex(@"^\s*(?<status_or_options>([^\s,=:]+(=[^\s,]*)?,\s*)*[^\s,=:]+(=[^\s,]*)?),?\s*$");

        /// <summary>
        /// "Volume autosize settings:" with any pairs that follow on the same line.
        /// </summary>
        public static readonly Regex LookForVolumeAutoSizeSettings
            = new Regex(@"^\s*Volume\s+autosize\s+settings:\s*(?<settings>.*)$");

        /// <summary>
        /// "Snapshot autodelete settings for vol0:" with any pairs that follow on the same line.
        /// </summary>
        public static readonly Regex LookForVolumeAutoDeleteSettings
            = new Regex(@"^\s*Snapshot\s+autodelete\s+settings(\s+for\s+\S+)?:\s*(?<settings>.*)$");

        /// <summary>
        /// "state=off, commitment=try": key=value pairs only.
        /// </summary>
        public static readonly Regex LookForCommaDelimitedKeyValuePair
            = new Regex(@"^\s*(?<keyvaluepairs>[^\s,=:]+=[^\s,]*(,\s*[^\s,=:]+=[^\s,]*)*),?\s*$");

        public static readonly Regex LookForVolumeUUID
            = new Regex(@"\s*Volume\sUUID:\s(?<uuid>\S+)");
    }
}
