/*
 * Creates a new CIFS share on a volume inside an undo group. It picks the first free name of the
 * form cifsN among the CIFS shares in the volume's model, then asks the navigator to open the
 * share editor with a newly built share. CanExecute requires a navigator and a Volume parameter,
 * which is what lets Execute cast without further checks.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class AddCIFSShareCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return Navigator != null && parameter as Volume != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var vol = parameter as Volume;
            var model = vol.Model;
            // The query is deferred, so each Contains call in the loop below enumerates the
            // model's CIFS shares again.
            var cifsShareNames = from c in model.OfType<CIFSShare>() select c.Name; // A way to access CIFS list for a model
            var name = "cifs1";
            if (cifsShareNames != null)
            {
                // Probing starts at 2 because cifs1 has already been tried; if cifs1 and cifs2 are
                // both taken, the loop stops at cifs3.
                int counter = 2;
                while (cifsShareNames.Contains(name))
                {
                    name = String.Format("cifs{0}", counter);
                    counter++;
                }
            }

            Navigator.SwitchToEditorWithNew<CIFSShare, CIFSShareDetailsViewModel>(
                cifs => new CIFSShareDetailsViewModel(cifs, model as ScenarioModel),
                () =>
                {
                    var cifs = new CIFSShare();
                    cifs.Model = model;
                    cifs.Name = name;
                    cifs.Volume = vol;
                    return cifs;
                },
                cifs => cifs.Model = model
            );
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create CIFS Share";
        }
    }
}
