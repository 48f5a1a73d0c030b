/*
 * Declares a delegate type that takes no arguments and returns a bool, for callers to poll.
 */
namespace GaldaLor.Synergy.Asup.Wrangler
{
    public delegate bool CancelWantedDelegate();
}
