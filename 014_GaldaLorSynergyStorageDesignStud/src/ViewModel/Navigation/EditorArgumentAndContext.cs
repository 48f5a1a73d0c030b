/*
 * Wraps the scenario object handed to an editor and derives its ScenarioModel and undo provider
 * from it. EditorFinder builds one by reflection when an editor has no constructor that takes the
 * object directly.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation
{
    public class EditorArgumentAndContext<T> where T : BelongsToScenario
    {
        private readonly T victim;

        public EditorArgumentAndContext(T victim)
        {
            this.victim = victim;
        }

        public T ObjectToEdit
        {
            get { return victim; }
        }

        public ScenarioModel ScenarioModel
        {
            // The cast throws InvalidCastException when the object's Model is not a ScenarioModel.
            get { return (ScenarioModel)victim.Model; }
        }

        public IProvideUndo UndoProvider
        {
            get { return ScenarioModel.UndoProvider; }
        }
    }
}
