/*
 * Builds small DM datasets in memory instead of using the shipped catalogue, then checks how card
 * ports and motherboard ports are decoded into identifier, type and speed from their media type
 * names. Each row is created by its table, filled in, and then added to that table.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using Xunit;

namespace GaldaLor.Synergy.Tests.CommonMath
{
    public class PortDecodingTests
    {
        /// <summary>
        /// Creates a media type row and adds it to the table, so cards and platform ports can point
        /// at it through their MediaTypeRow.
        /// </summary>
        static DM.MediaTypeRow Media(DM dm, int id, string name)
        {
            var row = dm.MediaType.NewMediaTypeRow();
            row.MediaTypeId = id;
            row.Name = name;
            dm.MediaType.AddMediaTypeRow(row);
            return row;
        }

        [Fact]
        public void CardPortsAreLetteredWithTypeAndSpeedFromTheMediaType()
        {
            var dm = new DM();
            var card = dm.Card.NewCardRow();
            card.CardId = 1;
            card.PortCount = 2;
            card.MediaTypeRow = Media(dm, 1, "8Gb FC");
            dm.Card.AddCardRow(card);

            // Card ports are lettered by position: a PortCount of 2 gives "a" and "b", and the
            // name "8Gb FC" yields Fibre Channel at speed 8.
            var ports = DecodesCardPortInformation.GetPortInformation(card).ToList();

            Assert.Equal(new[] { "a", "b" }, ports.Select(p => p.Identifier));
            Assert.All(ports, p => Assert.Equal(PortType.FibreChannel, p.Type));
            Assert.All(ports, p => Assert.Equal(8m, p.Speed));
        }

        [Fact]
        public void MotherboardPortsKeepTheirLabelsAndDecodeEachMediaType()
        {
            var dm = new DM();
            var platform = dm.PlatformModel.NewPlatformModelRow();
            platform.PlatformModelId = 1;
            platform.Name = "FAS0000";
            dm.PlatformModel.AddPlatformModelRow(platform);
            // Labels and media line up by index; the last port has no media type, to cover a port
            // without one.
            var media = new[] { Media(dm, 1, "10GbE"), Media(dm, 2, "6Gb SAS"), Media(dm, 3, "UTA2 10GbE/16Gb FC"), null };
            var labels = new[] { "e0a", "0a", "0e", "e0M" };
            for (int i = 0; i < labels.Length; i++)
            {
                var port = dm.PlatformPorts.NewPlatformPortsRow();
                port.PlatformPortsId = i + 1;
                port.PlatformModelRow = platform;
                port.PlatformOntapPortLabelName = labels[i];
                // MediaTypeRow is set only when a media row exists, so the fourth port's reference
                // stays unset.
                if (media[i] != null) port.MediaTypeRow = media[i];
                dm.PlatformPorts.AddPlatformPortsRow(port);
            }

            // Motherboard ports keep their ONTAP label unchanged as the Identifier, which is used
            // here as the dictionary key.
            var ports = DecodesPlatformPortInformation.GetMotherboardPortInformation(platform).ToDictionary(p => p.Identifier);

            Assert.Equal(PortType.Ethernet, ports["e0a"].Type);
            Assert.Equal(10m, ports["e0a"].Speed);
            Assert.Equal(PortType.SerialAttachedSCSI, ports["0a"].Type);
            Assert.Equal(PortType.CNAPort, ports["0e"].Type);       // converged before FC or Ethernet
            Assert.Equal(PortType.Unknown, ports["e0M"].Type);      // no media type on file
            Assert.Equal(0m, ports["e0M"].Speed);
        }
    }
}
