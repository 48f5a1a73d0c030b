using System.Collections.Generic;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// Which of an ASUP's sections to load: None loads every one, SkipLocallyCopied leaves out
    /// those already held, SkipEventLogDetail also leaves out the event log sections, and
    /// SkipAllButSpecified loads only SpecifiedSections.
    /// </summary>
    public enum SectionSkipOptions
    {
        None,
        SkipLocallyCopied,
        SkipEventLogDetail,
        SkipAllButSpecified
    }

    public class AsupSectionFilterOptions
    {
        public SectionSkipOptions SkipOptions { get; set; }

        /// <summary>
        /// Sections always loaded when the source holds them (with SkipAllButSpecified, the only
        /// ones).
        /// </summary>
        public IEnumerable<string> SpecifiedSections { get; set; }
    }
}
