/*
 * Sorts PCI cards into three categories; any card that is neither a network card nor a shelf
 * adapter falls under Other.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
  public enum PCICardCategory
  {
    Network,
    DiskShelfAdapter,
    Other
  }
}
