/*
 * Exposes a settable string callback, so callers choose where messages go.
 */
using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public interface IHaveASettableMessenger
    {
        Action<string> Messenger { get; set; }
    }

}
