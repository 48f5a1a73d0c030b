using System;

namespace GaldaLor.Synergy.BootStrap
{
    // This class is the mirror of the one in Synergy also named Ids
    // It is used for the boot strap IDs.  Bug 49609
    public class BootStrapIds
    {
        /// <summary>
        /// Zero means no metric code.
        /// </summary>
        public const int IdMetricCodeNone = 0;    // No metric code

        public const int IdSSOLoginSuccessful = 120;       // Single sign-on Login Successful
        public const int IDSSOLoginFailure = 121;
    };
}
