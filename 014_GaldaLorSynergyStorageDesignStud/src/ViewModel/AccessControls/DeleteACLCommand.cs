/*
 * Deletes an ACL entry inside an undo group, then reopens the editor for the CIFS share that owned
 * the entry. The share is read before Delete is called. Single requires the entry's access control
 * list to belong to exactly one CIFS share and throws otherwise.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class DeleteACLCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is ACLEntry;
        }

        // deleted ACL has to refresh details panel after so that it wont remain in the UI.
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var acl = parameter as ACLEntry;
            var cifs = acl.AccessControlList.CIFSShares.Single();
            acl.Delete();
            Navigator.SwitchToEditor(new CIFSShareDetailsViewModel(cifs, cifs.Model as ScenarioModel), false);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete ACL {0}", (parameter as ACLEntry).Name);
        }
    }
}
