/*
 * Resolves the bound platform OS row for a storage system by first finding its platform mode row,
 * then looking up the imported OS version with type among that row's versioned entries. When no
 * entry matches, it retries once through another lookup with the version suffix stripped.
 */
using System;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Model.Portability.PortableModel;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public static class StorageSystemRowExtensionMethods
    {
        public static DM.BoundPlatformOSRow GetRespectiveBoundPlatformOSRow( this StorageSystemRow that )
        {
            DM.BoundPlatformOSRow oSRowResult = null;

            var platformRowResult = that.GetRespectivePlatformModeRow();
            // Without a platform row there is nothing to search, so the result is null.
            if ( platformRowResult == null )
                return null;

            var importedOSVersionWithType = that.ImportedOperatingSystemsVersionWithTypeIfExist;
            if ( platformRowResult != null && platformRowResult.VersionedSelves.ContainsKey( importedOSVersionWithType.ToString() ) ) {
                oSRowResult = platformRowResult.VersionedSelves[ importedOSVersionWithType ];
            } else {
                var ontapVersion = OntapVersion.FromVersionString( that.ImportedOperatingSystemVersion );
                // A version without a suffix gets no retry, so null is returned.
                if ( !string.IsNullOrEmpty( ontapVersion.Suffix ) ) {
                    // Every occurrence of the suffix text is removed from the formatted version,
                    // not just a trailing one.
                    var trimmedVersion = ontapVersion.ToString().Replace( ontapVersion.Suffix, string.Empty );
                    oSRowResult = that.GetBoundPlatformOSRowAfterRemovingVersionSuffix( platformRowResult, trimmedVersion );
                }
            }

            return oSRowResult;
        }
    }
}
