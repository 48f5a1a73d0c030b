/*
 * Patterns for interface-group status: one takes a group's name and its quoted 'Ifgrp Type' mode
 * from the header line, the other takes each member port's name from its state line.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public class IfgrpStatus
    {
        public static readonly Regex LookForVIFOrInterfaceGroup =
            new Regex(
                @"^\s*(?<name>\S+):\s+(\d+)\s+link(s)?\,\stransmit\s\'(\S+(\s+\S+)*)\'\,\sIfgrp\sType\s\'(?<mode>\S+)\'\sfail\s\S+", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForPorts =
            new Regex(@"^\s*(?<port>\S+):\s+state\s\S+\,\ssince", RegexOptions.IgnorePatternWhitespace);
    }
}
