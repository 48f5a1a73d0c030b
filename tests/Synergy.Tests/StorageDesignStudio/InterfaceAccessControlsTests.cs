using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls;
using Xunit;

namespace GaldaLor.Synergy.Tests.StorageDesignStudio
{
    public class InterfaceAccessControlsTests
    {
        // Portset membership (PortsetsChildItemsConverter): the ports offered as members are
        // picked by the portset's type: FC ports for FCP, iSCSI ports for iSCSI, every port for Mixed.
        [Fact]
        public void PortsetMemberFilterPicksPortsByThePortsetsType()
        {
            var ports = new[] { PortType.FCTarget, PortType.ISCSI, PortType.Ethernet };

            var picked = new[] { PortsetType.FCP, PortsetType.iSCSI, PortsetType.Mixed }
                .Select(t => ports.Where(p => p.HasFlag(PortsetChildItem.GetPortTypeFlag(t))).ToArray())
                .ToArray();

            Assert.Equal(new[] { PortType.FCTarget }, picked[0]);
            Assert.Equal(new[] { PortType.ISCSI }, picked[1]);
            Assert.Equal(ports, picked[2]);
        }
    }
}
