/*
 * Allows a qtree to be created only in a volume that is neither an InfiniVol nor an InfiniVol
 * constituent, then opens the editor on a new qtree named by that volume.
 */
using System;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class AddQtreeCommand:CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            var vol = parameter as Volume;
            var canExecute = Navigator != null && vol != null && vol.Type != Volume.VolumeType.InfiniVol &&
                             !vol.IsInfiniVolConstituent;
            return canExecute;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // The cast relies on CanExecute having accepted a volume, and the name is computed
            // once so the factory and the third delegate use the same value.
            var v = (Volume) parameter;
            string name = v.DetermineNewQtreeName();
            Navigator.SwitchToEditorWithNew(
                qt => new QTreeDetailsViewModel(qt),
                () => new Qtree {Volume = v, Name = name, SecurityStyle = string.IsNullOrEmpty(v.SecurityStyle)?"unix":v.SecurityStyle },
                qt => { qt.Volume = v; qt.Name = name; qt.SecurityStyle = string.IsNullOrEmpty(v.SecurityStyle)?"unix":v.SecurityStyle; });
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create qtree";
        }
    }
}
