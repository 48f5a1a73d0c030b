using System.Linq;
using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    ///     Used to define common services provided by a vserver from API calls based on the same type.
    /// </summary>
    public enum VServerService
    {
        /// <summary>
        /// Values follow declaration order. The Description text gives the display name.
        /// </summary>
        [Description( "CIFS" )]
        CIFS,

        [Description( "NFS" )]
        NFS,

        [Description( "FCP" )]
        FCP,

        [Description( "iSCSI" )]
        iSCSI
            
    }
}
