/*
 * Regexes that split volume status report text into named groups, which callers read from each
 * match.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions {

   public static class VolStatus {

      /// <summary>
      /// No Multiline option is set, so ^ matches only at the start of the input. Status is a
      /// comma-separated list of words, and options are the optional tokens that remain.
      /// </summary>
      public static readonly Regex LookForVolumeDetails = new Regex( @"# vol status
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810036/VOL-STATUS
              ^(?<vol>\S+)
              \s+(?<state>online|restricted|iron_restricted|offline)
              \s+(?<status>([^=][a-z0-9_-]+\,\s)*[^=][a-z0-9_-]+)
              (\s+(?<options>(\S+\s+)*\S+))?", RegexOptions.IgnorePatternWhitespace );

      /// <summary>
      /// The first branch takes a line made of key=value pairs. The second takes text without '='
      /// as status, then the pairs that follow as options.
      /// </summary>
      public static readonly Regex LookForVolumeStatusAndOptions = new Regex( @"# vol status
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810036/VOL-STATUS
              ^(?<options>(?:((\S\s?)+\=+(\S\s?)+)(\s+(\S\s?)+\=+(\S\s?)+\s+)?))|
              ^(?<status>(?:[^=]+))\s+(?<options>(?:(?:((\S\s?)+\=+(\S\s?)+)(\s+(\S\s?)+\=+(\S\s?)+)?)))", RegexOptions.IgnorePatternWhitespace );

      /// <summary>
      /// Either branch fills aggr: "Containing aggregate: 'aggr0'" gives aggr0, or it takes the
      /// literal &lt;N/A&gt;.
      /// </summary>
      public static readonly Regex LookForContainingAggregate = new Regex( @"# Containing aggregate: 'aggr0'
              Containing\s+aggregate:\s+('(?<aggr>([^']+))')|(?<aggr>\<N/A\>)", RegexOptions.IgnorePatternWhitespace );

      /// <summary>
      /// Settings lines must start with tabs before their key=value pairs.
      /// </summary>
      public static readonly Regex LookForVolumeAutoDeleteAndSizeSettings = new Regex( @"# vol status
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810036/VOL-STATUS
              ^(?<settings>(?:\t+((\S\s?)+\=+(\S\s?)+)(\s+(\S\s?)+\=+(\S\s?)+)?))", RegexOptions.IgnorePatternWhitespace );

      /// <summary>
      /// "Volume has clones: c1, c2" gives clone_name "c1, c2".
      /// </summary>
      public static readonly Regex LookForVolumeHasClones = new Regex( @"Volume\shas\sclones:\s(?<clone_name>((\,\s)?\S+)*\S+)" );

   }

}
