/*
 * Plain data for one template document; DocumentEngine builds its file name from Name and Type and
 * finds its module through ModuleID.
 */
using System;

namespace GaldaLor.Synergy.Reports.Model
{
    public class DocumentMember
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string ModuleID { get; set; }
    }
}
