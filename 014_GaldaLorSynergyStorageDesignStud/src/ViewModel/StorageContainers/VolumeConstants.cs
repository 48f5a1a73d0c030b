/*
 * Holds the fixed value lists for volume settings as static read-only collections, split from
 * literal strings.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
  using System;
  using System.Collections.Generic;

  public static class VolumeConstants
  {
    /// <summary>
    /// A HashSet with the default comparer, so lookups are hashed and case-sensitive.
    /// </summary>
    public static readonly HashSet<string> BooleanOptions = new HashSet<string> { "convert_ucode", "create_ucode", "minra", "no_atime_update", "no_i2p", "nosnap", "nosnapdir", "nvfail" };

    public static readonly IEnumerable<string> Languages = new[] { "C", "ar", "cs", "da", "de", "en", "en_US", "es", "fi", "fr", "he", "hr", "hu", "it", "ja", "ja_v1", "ja_JP.PCK", "ja_JP.932", "ja_JP.PCK_v2", "ko", "no", "nl", "pl", "pt", "ro", "ru", "sk", "sl", "sv", "tr", "zh", "zh.GBK", "zh_TW", "zh_TW.BIG5" };

    /// <summary>
    /// Splitting on '|' gives a three-element array: on, off and space_optimized.
    /// </summary>
    public static readonly IEnumerable<string> ReadReallocAndExtentValues = "on|off|space_optimized".Split('|');

    public static readonly IEnumerable<string> SnapshotNamingConventions = "ordinal|create_time".Split('|');

    public static readonly IEnumerable<string> AutoGrowTryFirstOptions = "volume_grow|snap_delete".Split('|');

    /// <summary>
    /// Six entries, including the hyphenated force-online and force-offline.
    /// </summary>
    public static readonly IEnumerable<string> StateValues = "online|restricted|offline|force-online|force-offline|mixed".Split('|');

    public static readonly IEnumerable<string> VolTypeValues = "RW|DP|DC".Split('|');
  }
}
