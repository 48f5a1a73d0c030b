/*
 * Drives a cascading controller, aggregate, volume and qtree picker over a scenario model.
 * Controllers from every storage system are listed once, sorted by name. Each selection setter
 * clears the lists below it, resets the next selection down, and refills its child list from the
 * chosen item, sorted by name. Lists are replaced with new instances rather than refilled.
 */
using System.Linq;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;


namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel
{
    [AutoNotifyPropertyChanged()]
    public class StorageContainerCollections
    {        
        public ObservableCollection<Controller> SortedControllers{ get; private set; }
        public ObservableCollection<Aggregate> SortedAggregates{ get; private set; }
        public ObservableCollection<Volume> SortedVolumes{ get; private set; }
        public ObservableCollection<Qtree> SortedQtreeByVolume{ get; private set; }
        public Qtree SelectedQtree { get; set; }
        
        public StorageContainerCollections(ScenarioModel model)
        {
            // Controllers are flattened across all storage systems before sorting, so names from
            // different systems interleave.
            SortedControllers = new ObservableCollection<Controller>(
                (from s in model.StorageSystems
                 from c in s.Controllers
                 orderby c.Name
                 select c).AsEnumerable());
            SortedAggregates = new ObservableCollection<Aggregate>();
            SortedVolumes = new ObservableCollection<Volume>();
            SortedQtreeByVolume = new ObservableCollection<Qtree>();
        }

        Controller selectedController;
        public Controller SelectedController {
            get {
                return selectedController;
            }
            set {
                selectedController = value;
                SortedQtreeByVolume.Clear();
                SortedAggregates.Clear();
                SortedVolumes.Clear();
                // Going through the property runs the aggregate setter, which also clears qtrees
                // and nulls the selected volume before the lists are rebuilt below.
                SelectedAggregate = null;
                if (selectedController != null)
                {
                    // A new collection replaces the cleared one, so anything still holding the
                    // previous instance keeps seeing it empty.
                    SortedAggregates = new ObservableCollection<Aggregate>(
                        (from a in selectedController.Aggregates
                         orderby a.Name
                         select a).AsEnumerable());
                    // Volumes are sorted within each aggregate only, then joined in the
                    // controller's aggregate order: aggregates A {v2, v1} and B {v0} give v1, v2,
                    // v0.
                    SortedVolumes = new ObservableCollection<Volume>(selectedController.Aggregates.SelectMany(aggr =>
                                                                     from v in aggr.Volumes
                                                                     orderby v.Name
                                                                     select v));
                }
            }
        }

        Aggregate selectedAggregate;
        public Aggregate SelectedAggregate {
            get {
                return selectedAggregate;
            }
            set {
                selectedAggregate = value;
                SortedVolumes.Clear();
                SelectedVolume = null;
                SortedQtreeByVolume.Clear();
                if (selectedAggregate != null)
                {
                    // Narrows the controller-wide volume list to this aggregate's volumes; a null
                    // aggregate leaves the list empty.
                    SortedVolumes = new ObservableCollection<Volume>(
                        from v in selectedAggregate.Volumes
                        orderby v.Name
                        select v);
                }
            }
        }

        Volume selectedVolume;
        public Volume SelectedVolume {
            get
            {
               return selectedVolume;
            }
            set {
                selectedVolume = value;
                SortedQtreeByVolume.Clear();
                if (selectedVolume != null)
                {
                    SortedQtreeByVolume = new ObservableCollection<Qtree>(
                        from q in value.Qtrees
                        orderby q.Name
                        select q);
                }
                // The qtree choice is cleared even for a null volume, since the list it came from
                // was emptied or rebuilt.
                SelectedQtree = null;
                
            }
        }

    }
}
