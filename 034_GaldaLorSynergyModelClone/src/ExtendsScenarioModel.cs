/*
 * Gives ScenarioModel a Clone entry like the other model types. However, ClonesScenarioModel is
 * not a Clones subclass, and the internal Clone does not ask the context for an earlier copy.
 * GetResult creates a new ScenarioModel backed by its own SimpleStorageForModels and a fresh,
 * empty source-to-copy map for each model type, then returns that model. The public Clone still
 * calls the context's Wire afterwards.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public static class ExtendsScenarioModel
    {
        public static ScenarioModel Clone(this ScenarioModel source)
        {
            CloneContext context = new CloneContext();
            ScenarioModel result = Clone(source, context);
            context.Wire();
            return result;
        }

        internal static ScenarioModel Clone(this ScenarioModel source, CloneContext context = null)
        {
            // Each call builds a new ClonesScenarioModel, so no state carries over between calls.
            ScenarioModel clone = new ClonesScenarioModel(source, context).GetResult();
            return clone;
        }
    }

    public class ClonesScenarioModel
    {
        private ScenarioModel source;

        private ScenarioModel model;

        /// <summary>
        /// Each map pairs a source object with its copy. No comparer is given, so keys match by
        /// each type's own Equals and GetHashCode.
        /// </summary>
        private Dictionary<StorageSystem, StorageSystem> storageSystemMap;
        private Dictionary<PhysicalDrive, PhysicalDrive> driveMap;
        private Dictionary<Shelf, Shelf> shelfMap;
        private Dictionary<Card, Card> cardMap;
        private Dictionary<Controller, Controller> controllerMap;
        /// <summary>
        /// Keyed by Card like cardMap, but held as a separate dictionary.
        /// </summary>
        private Dictionary<Card, Card> shelfModuleMap;
        private Dictionary<IGroup, IGroup> igroupMap;
        private Dictionary<Aggregate, Aggregate> aggregateMap;
        private Dictionary<Volume, Volume> volumeMap;
        private Dictionary<RaidGroup, RaidGroup> raidGroupMap;
        private Dictionary<Lun, Lun> lunMap;
        private Dictionary<Qtree, Qtree> qtreeMap;
        private Dictionary<LunMapping, LunMapping> lunMappingMap;

        private CloneContext context;

        public ClonesScenarioModel(ScenarioModel source, CloneContext context = null)
        {
            this.source = source;
            this.context = context;
        }

        private void InitializeTargetModel()
        {
            // The result gets its own storage instance, separate from the source model's.
            SimpleStorageForModels storage = new SimpleStorageForModels();
            model = new ScenarioModel(storage);
        }

        private void InitializeMaps()
        {
            storageSystemMap = new Dictionary<StorageSystem, StorageSystem>();
            shelfMap = new Dictionary<Shelf, Shelf>();
            cardMap = new Dictionary<Card, Card>();
            controllerMap = new Dictionary<Controller, Controller>();
            shelfModuleMap = new Dictionary<Card, Card>();
            igroupMap = new Dictionary<IGroup, IGroup>();
            aggregateMap = new Dictionary<Aggregate, Aggregate>();
            raidGroupMap = new Dictionary<RaidGroup, RaidGroup>();
            qtreeMap = new Dictionary<Qtree, Qtree>();
            driveMap = new Dictionary<PhysicalDrive, PhysicalDrive>();
            volumeMap = new Dictionary<Volume, Volume>();
            lunMap = new Dictionary<Lun, Lun>();
            lunMappingMap = new Dictionary<LunMapping, LunMapping>();
        }

        public ScenarioModel GetResult()
        {
            // The target model is created before the maps, and both are rebuilt on every call, so
            // two calls yield two distinct models.
            InitializeTargetModel();
            InitializeMaps();

            return model;
        }
    }
}
