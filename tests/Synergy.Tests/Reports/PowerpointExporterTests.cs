using System.ComponentModel;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.PowerpointExporter.ViewModel;
using GaldaLor.Synergy.Tests.Common;
using Xunit;

namespace GaldaLor.Synergy.Tests.Reports
{
    /// <summary>
    /// The PowerPoint exporter's template editor (EditView over EditViewModel), which the software-licence and
    /// service-level Update commands open, and the software list the export takes.
    /// </summary>
    [Collection("SynergySettings")]
    public class PowerpointExporterTests
    {
        [Fact]
        public void DefaultPutsTheDefaultTextBackAndTellsTheEditBox()
        {
            var editor = new EditViewModel("<_data>SnapMirror|FlexClone", "iSCSI\nFCP");
            string changed = null;
            ((INotifyPropertyChanged)editor).PropertyChanged += (sender, e) => changed = e.PropertyName;

            editor.DefaultButtonCommand.Execute(null);

            Assert.Equal("BoxViewText", changed);
            Assert.Equal("iSCSI\nFCP", editor.BoxViewText);
            Assert.False(editor.ContentChanged);
        }

        [Fact]
        public void TheTickedSoftwareIsListedOnceWhenAskedForAgain()
        {
            // Each press of OK in the export dialog asks for the list again, e.g. after a failed
            // export.
            var snapshot = new SettingsSnapshot("Reporting/Software_Path");
            try
            {
                SynergySettings.Instance.SetValue("Reporting", "Software_Path", "<_data>SnapMirror|FlexClone");
                var software = new SoftwareLicenseViewModel();
                software.List[1].IsChecked = true;

                software.GetSoftwares();

                Assert.Equal(new[] { "FlexClone" }, software.GetSoftwares());
            }
            finally
            {
                snapshot.Restore();
            }
        }
    }
}
