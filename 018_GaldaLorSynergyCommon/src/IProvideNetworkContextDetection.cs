/*
 * Internal contract that reports which network context a login happens in, as an
 * InteractiveLoginResult.LoginContext value.
 */
using System.Management;

namespace GaldaLor.Synergy.Common
{
    using GaldaLor.Synergy.Common.Model;

    internal interface IProvideNetworkContextDetection
    {
        InteractiveLoginResult.LoginContext DetectNetworkContext(bool skipNetworkCheck);
    }
}
