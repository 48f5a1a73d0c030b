/*
 * Represents a controller's vfiler0 by exposing the volumes that belong to it, which are those on
 * the controller that are not C-mode and are assigned to no virtual filer.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VFilerZeroRepresentative
    {
        public VFilerZeroRepresentative(Controller controller)
        {
            this.Controller = controller;
            // A volume is kept only when both checks pass. For example, a non-C-mode volume whose
            // VirtualFiler is null is included, while a C-mode volume or one with a VirtualFiler
            // is left out.
            this.Volumes = controller.Volumes.DeriveIndex(v => OwningSystemIs7Mode(v) && IsNotAssignedToVFiler(v), this); 
        }

        public Controller Controller { get; private set; }

        private static bool OwningSystemIs7Mode(Volume v)
        {
            return !v.IsCMode();
        }

        private static bool IsNotAssignedToVFiler(Volume v)
        {
            return v.VirtualFiler == null;
        }

        public INotifiableCollection<Volume> Volumes { get; private set; }

        public static string Name
        {
            get { return "vfiler0"; }
        }
    }
}
