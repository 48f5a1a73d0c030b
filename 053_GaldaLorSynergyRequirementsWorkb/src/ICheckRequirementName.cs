/*
 * Describes state that a requirement editing view reads and writes: names, application type, notes
 * icon visibility and save prompting.
 */
using System.Collections.Generic;
using System.Windows;

namespace GaldaLor.Synergy.RequirementsWorkbench.Interfaces
{
    public interface ICheckRequirementName
    {
        string ApplicationName { get; set; }
        string UniqueApplicationName { get; set; }
        string ApplicationType { get; set; }
        /// <summary>
        /// Get-only here, so callers can change the list's contents but cannot swap the list
        /// itself.
        /// </summary>
        List<string> UniqueApplicationNames { get; }

        Visibility NotesIcon { get; set; }

        bool AskforSave { get; set; }
    }
}
