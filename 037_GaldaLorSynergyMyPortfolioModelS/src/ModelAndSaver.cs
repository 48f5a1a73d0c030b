/*
 * Bundles a scenario model with the controller that saves it and, optionally, the backing storage
 * behind the model. All three are set once in the constructor and have private setters.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    public class ModelAndSaver
    {
        public ModelAndSaver(ScenarioModel model, IControlSaving saver, IStoreObjectsForModels storage = null)
        {
            Model = model;
            Saver = saver;
            Storage = storage;
        }

        public ScenarioModel Model { get; private set; }
        public IControlSaving Saver { get; private set; }
        public IStoreObjectsForModels Storage { get; private set; }
    }
}
