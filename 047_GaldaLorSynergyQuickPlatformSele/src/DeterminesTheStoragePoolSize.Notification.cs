/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives DeterminesTheStoragePoolSize when
 * PostSharp weaves the assembly: the PropertyChanged event, raised by each property setter when the
 * value changes. Written out because this build does not weave; the platform list and the results
 * recalculate on it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
    public partial class DeterminesTheStoragePoolSize : INotifyPropertyChanged
    {
        private TiB nasPoolRequirement;
        private TiB sanPoolRequirement;
        private TiB storagePoolRequirement;

        public event PropertyChangedEventHandler PropertyChanged;

        private void SetAndNotify<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
