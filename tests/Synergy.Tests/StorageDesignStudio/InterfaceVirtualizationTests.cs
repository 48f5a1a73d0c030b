using System.Collections.Generic;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization;
using Xunit;

namespace GaldaLor.Synergy.Tests.StorageDesignStudio
{
    public class InterfaceVirtualizationTests
    {
        // Items sharing one service collection (VServerServiceItem): switching one service on
        // re-announces IsSupported on every item, so all toggles stay in step.
        [Fact]
        public void TogglingOneServiceAnnouncesIsSupportedOnEveryItem()
        {
            var services = new ObservableCollection<VServerService>();
            var cifs = new VServerServiceItem(services, VServerService.CIFS);
            var nfs = new VServerServiceItem(services, VServerService.NFS);
            var raised = new List<string>();
            nfs.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            cifs.IsSupported = true;

            Assert.Equal(new[] { "IsSupported" }, raised);
            Assert.True(cifs.IsSupported);
            Assert.False(nfs.IsSupported);
        }
    }
}
