using System.ComponentModel;
using GaldaLor.Synergy.PowerpointExporter.ViewModel;
using Xunit;

namespace GaldaLor.Synergy.Tests.Reports
{
    /// <summary>
    /// 019's template editor (EditView over EditViewModel), which the software-licence and
    /// service-level Update commands open.
    /// </summary>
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
    }
}
