/*
 * Adds every value of the VServerService enumeration to a VServer's service collection as one
 * undoable step. CanExecute accepts only a VServer parameter. ExecuteInsideUndoGroup walks the
 * enum values in declaration order and hands each one to AddService, which adds a value only when
 * it is absent, so running the command again leaves the collection unchanged.
 */
using System;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Clone;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.Interface.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class AddAllServicesToVServerCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {            
            return parameter is VServer;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            VServer vserver = parameter as VServer;

            foreach (VServerService service in Enum.GetValues(typeof(VServerService)))
            {
                AddService(vserver, service);
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "Add all Services to vserser";
        }

        private void AddService(VServer vserver, VServerService service)
        {
            // The Contains check keeps the collection free of repeats, so a service that is
            // already present stays where it is and no second entry is added.
            if (!vserver.Services.Contains(service))
            {
                vserver.Services.Add(service);
            }
        }
    }
}
