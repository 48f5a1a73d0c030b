using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    /// <summary>
    /// vfiler status -a: a name and status line per vfiler, then its ipspace, addresses, paths and
    /// the protocols it allows and disallows, e.g.
    ///   vfiler1                          running
    ///      ipspace: ips1
    ///      IP address: 192.168.1.10 [e0b]
    ///      Path: /vol/vf1vol [/etc]
    ///      Path: /vol/vf1vol/qt1
    ///      Protocols allowed: 2
    ///      Allowed: proto=nfs
    ///      Allowed: proto=cifs
    ///      Protocols disallowed: 1
    ///      Disallowed: proto=rsh
    /// </summary>
    public static class VFilers
    {
        public static readonly Regex LookForNameAndStatus
            = new Regex(@"^(?<name>\S+)\s+(?<status>running|stopped|inconsistent|DR\s+backup)\s*$");

        public static readonly Regex LookForIPSpace
            = new Regex(@"^\s*ipspace:\s*(?<name>\S+)");

        public static readonly Regex LookForIPAddress
            = new Regex(@"^\s*IP\s+address:\s*(?<ipaddress>[0-9a-fA-F.:]+)");

        /// <summary>
        /// "Path: /vol/vf1vol" gives the volume; "Path: /vol/vf1vol/qt1" the volume and qtree.
        /// </summary>
        public static readonly Regex LookForVolumeAndQTree
            = new Regex(@"^\s*Path:\s*/vol/(?<volume>[^/\s]+)(/(?<qtree>[^/\s]+))?");

        public static readonly Regex LookForAllowedProtocols
            = new Regex(@"^\s*Allowed:\s*proto=(?<name>\S+)");

        public static readonly Regex LookForDisallowedProtocols
            = new Regex(@"^\s*(Disallowed:\s*proto=(?<name>\S+)|Protocols\s+disallowed:)");
    }
}
