using System;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// Describes where one ASUP's sections come from: the full identifier (fetch URL, folder or
    /// system), the short one shown to users (ASUP id, folder name or host), a comment (the ASUP
    /// subject) and when it was generated.
    /// </summary>
    public class AsupMetaData
    {
        public string Identifier { get; set; }
        public string ShortIdentifier { get; set; }
        public string Comment { get; set; }
        public DateTime GenerationDate { get; set; }
    }
}
