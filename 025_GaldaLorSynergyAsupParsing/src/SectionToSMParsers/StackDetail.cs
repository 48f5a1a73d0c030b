/*
 * Collects what is known about one shelf stack: the Stack object, two host system IDs, channel and
 * bridge names, and lists of shelf numbers, device addresses and drive serial numbers. The Stack's
 * shelves are what disk shelf matching searches when a shelf number alone is ambiguous.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
  public class StackDetail
  {
    public Stack Stack { get; set; }

    public string Host1SystemId { get; set; }
    public string Host2SystemId { get; set; }

    public string ChannelAIn { get; set; }
    public string ChannelBOut { get; set; }
    public string ChannelAOut { get; set; }
    public string ChannelBIn { get; set; }

    public string BridgeAIn { get; set; }
    public string BridgeBOut { get; set; }

    public List<int> ShelfNumbers { get; private set; }
    public List<string> DeviceAddresses { get; private set; }
    public List<string> DrivesSerialNumber { get; private set; }

    /// <summary>
    /// Each Add method keeps its list free of duplicates with a linear Contains check, keeping the
    /// order of first appearance.
    /// </summary>
    public void AddDeviceAddress(string address)
    {
      if(!DeviceAddresses.Contains(address))
        DeviceAddresses.Add(address);
    }

    public void AddDeviceSerialNumber(string serialNumber)
    {
      if(!DrivesSerialNumber.Contains(serialNumber))
        DrivesSerialNumber.Add(serialNumber);
    }

    public void AddShelfNumber(int shelfNumber)
    {
      if(!ShelfNumbers.Contains(shelfNumber))
        ShelfNumbers.Add(shelfNumber);
    }

    /// <summary>
    /// All strings start empty, and the lists and the Stack are created here, so no property is
    /// null on a new instance.
    /// </summary>
    public StackDetail()
    {
      ShelfNumbers = new List<int>();
      DeviceAddresses = new List<string>();
      DrivesSerialNumber = new List<string>();
      ChannelAIn = string.Empty;
      ChannelAOut = string.Empty;
      ChannelBIn = string.Empty;
      ChannelBOut = string.Empty;
      BridgeAIn = string.Empty;
      BridgeBOut = string.Empty;
      Host1SystemId = string.Empty;
      Host2SystemId = string.Empty;
      Stack = new Stack();
    }
  }
}
