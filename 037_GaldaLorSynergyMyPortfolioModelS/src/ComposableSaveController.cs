/*
 * Adapts a delegate to IControlSaving: Save hands the identifier straight to the action given at
 * construction, with no checks of its own.
 */
using System;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    public class ComposableSaveController : IControlSaving
    {
        private readonly Action<Guid> saveAction;

        public ComposableSaveController(Action<Guid> saveAction)
        {
            this.saveAction = saveAction;
        }

        public void Save(Guid identifier)
        {
            saveAction(identifier);
        }
    }
}
