/*
 * Holds a shelf number together with the channel and module text recorded for it.
 */
using GaldaLor.Synergy.Asup.Parsing.Expressions;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
  public class ShelfChannelMappingDetail
  {
    public int ShelfNumber { get; set; }
    public string Channel { get; set; }
    public string ImportedModule { get; set; }
  }
}
