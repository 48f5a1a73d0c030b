/*
 * Supplies the default list of section names needed for parsing; each read of
 * DefaultRequiredSections builds a fresh array, so one caller cannot change what later callers
 * get.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public static class KnowsWhichAsupSectionsWeNeedForParsing
  {
    public static IEnumerable<string> DefaultRequiredSections
    {
      get
      {
        // Spelling and case are kept as listed, including both "SOFTWARE-LICENSES" and
        // "SOFTWARE-LICENSES.xml" as separate entries.
        var sections = new string[] {
"AGGR-STATUS",
"DF",
"ENVIRONMENT",
"INITIATOR-GROUPS",
"LUN-CONFIGURATION",
"OPTIONS",
"QTREE-STATUS",
"SNAP-RESERVE",
"SNAP-RESERVE-A",
"SNAP-SCHED",
"SNAP-SCHED-A",
"SYSCONFIG-A",
"SYSCONFIG-D",
"SYSCONFIG-HARDWARE-IDS",
"SYSCONFIG-M",
"SYSCONFIG-R",
"UNOWNED-DISKS",
"SOFTWARE-LICENSES",
"VOL-STATUS",
"STORAGE",
"DF-R",
"DF-S",
"DF-A",
"SNAP-LIST-N",
"SIS-STAT",
"AGGR-SHOW_SPACE",
"AGGR-STATUS-V",
"VOL-STATUS-V",
"SOFTWARE-LICENSES.xml",
"CLUSTER-INFO.XML",
"VSERVER-INFO.XML",
"VOLUME.XML",
"REPOSITORY-CONSTITUENTS.XML",
"VIRTUAL-INTERFACE.XML",
"CLUSTER-LICENSES.XML",
"LICENSES.XML",
"LUN.XML",
"QTREE.XML",
"LUN-MAPS.XML",
"EXPORT-RULE-TABLE.XML",
"IFGRP-STATUS",
"IFCONFIG-A",
"NODEVOLUMETABLE.XML",
"VFILERS"
        };

        return sections.AsEnumerable( );
      }
    }
  }
}
