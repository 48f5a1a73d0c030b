/*
 * Backs one row of a list that pairs a single volume with one export policy, so the user can
 * assign that policy to the volume with a checkbox. IsChecked reads and writes the volume's
 * ExportPolicy directly, so every row built for the same volume shares that one field as its
 * state. The constructor registers a weak listener for the policy's Name, and each rename it
 * reports raises a change notification for PolicyName.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    using System;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.Model.Things;
    using System.ComponentModel;
    using System.Windows;

    [AutoNotifyPropertyChanged]
    public partial class NFSExportVolumeViewModel : IWeakEventListener
    {
        public NFSExportVolumeViewModel(Volume volume, ExportPolicy policy)
        {
            this.volume = volume;
            ExportPolicy = policy;

            PropertyChangedEventManager.AddListener(ExportPolicy, this, "Name");
        }

        private readonly Volume volume;
        private ExportPolicy exportPolicy;

        public ExportPolicy ExportPolicy
        {
            get
            {
                return exportPolicy;
            }
            private set
            {
                exportPolicy = value;
            }
        }

        [AlsoNotifyForDerivedProperties("PolicyName")]
        public bool IsChecked
        {
            get
            {
                return volume.ExportPolicy == ExportPolicy;
            }
            set
            {
                // Unchecking sets the volume's policy to null even when another row's policy is
                // the one assigned.
                if (value == true)
                {
                    volume.ExportPolicy = ExportPolicy;
                }
                else
                {
                    volume.ExportPolicy = null;
                }
            }
        }

        public string VolumeName
        {
            get
            {
                return volume.Name;
            }
        }

        public string PolicyName
        {
            get
            {
                // can be called before the exportPolicy
                // has been set
                if (volume.ExportPolicy == null)
                {
                    return String.Empty;
                }

                // The name comes from the volume's assigned policy, not this row's, so a row can
                // show another policy's name.
                return volume.ExportPolicy.Name;
            }
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("PolicyName");
            return true;
        }
    }
}
