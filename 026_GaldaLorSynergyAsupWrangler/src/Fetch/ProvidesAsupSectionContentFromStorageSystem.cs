/*
 * Maps a fixed set of section names to CLI commands and runs a section's command through the
 * command runner only when that section is first read. The base class keeps the output, so each
 * command runs at most once per provider. Keys lists every mapped section whatever the system, so
 * loading without filter options runs all of the commands.
 */
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// Sections generated from a live storage system: each section is the output of the CLI
    /// command the ASUP section records, run when the section is first read. There is no
    /// asup_info; the parser builds it from SYSCONFIG-A.
    /// </summary>
    public class ProvidesAsupSectionContentFromStorageSystem : ProvidesAsupSectionContent
    {
        /// <summary>
        /// The map is static and shared by all instances. Lookups are case-sensitive, so "df" finds
        /// nothing.
        /// </summary>
        private static readonly Dictionary<string, string> commandsBySection = new Dictionary<string, string>
        {
            { "SYSCONFIG-A", "sysconfig -a" },
            { "SYSCONFIG-D", "sysconfig -d" },
            { "SYSCONFIG-M", "sysconfig -m" },
            { "SYSCONFIG-R", "sysconfig -r" },
            { "VOL-STATUS", "vol status" },
            { "VOL-STATUS-V", "vol status -v" },
            { "AGGR-STATUS", "aggr status" },
            { "AGGR-STATUS-V", "aggr status -v" },
            { "QTREE-STATUS", "qtree status" },
            { "SNAP-RESERVE", "snap reserve" },
            { "SNAP-RESERVE-A", "snap reserve -A" },
            { "SNAP-SCHED", "snap sched" },
            { "SNAP-SCHED-A", "snap sched -A" },
            { "SNAP-LIST-N", "snap list -n" },
            { "DF", "df" },
            { "DF-R", "df -r" },
            { "DF-S", "df -s" },
            { "DF-A", "df -A" },
            { "OPTIONS", "options" },
            { "ENVIRONMENT", "environment status" },
            { "INITIATOR-GROUPS", "igroup show" },
            { "LUN-CONFIGURATION", "lun show -v" },
            { "UNOWNED-DISKS", "disk show -n" },
            { "SOFTWARE-LICENSES", "license" },
            { "STORAGE", "storage show" },
            { "SIS-STAT", "sis status" },
            { "AGGR-SHOW_SPACE", "aggr show_space" },
            { "IFCONFIG-A", "ifconfig -a" },
            { "IFGRP-STATUS", "ifgrp status" },
            { "VFILERS", "vfiler status -a" },
        };

        private readonly StorageSystemAccessDetails system;

        public ProvidesAsupSectionContentFromStorageSystem(StorageSystemAccessDetails system)
        {
            this.system = system;
            CommandRunner = new RunsCommandsAgainstStorageSystems();
            // The node name is preferred for display, falling back to the host name when no node
            // is given.
            var name = string.IsNullOrEmpty(system.NodeName) ? system.HostName : system.NodeName;
            AsupMetaData = new AsupMetaData
            {
                Identifier = string.Format("{0}://{1}/{2}", system.Transport, system.HostName, system.NodeName).TrimEnd('/'),
                ShortIdentifier = name,
                Comment = string.Format("Generated from {0}", name),
                GenerationDate = DateTime.Now
            };
        }

        /// <summary>
        /// The runner can be replaced, for example with one that has a different timeout. It is
        /// read again at each fetch.
        /// </summary>
        public RunsCommandsAgainstStorageSystems CommandRunner { get; set; }

        public override IEnumerable<string> Keys
        {
            get { return commandsBySection.Keys; }
        }

        protected override string FetchSection(string section)
        {
            string command;
            // An unmapped name gives null, which the base class keeps as that section's content.
            if (!commandsBySection.TryGetValue(section, out command))
                return null;
            // A CommandRunnerException from the runner passes up to whoever read the section.
            return CommandRunner.RunCommand(system, command);
        }
    }
}
