/*
 * Backs a view that lets the user choose a junction path for one volume. On construction and on
 * each refresh, the junction paths of the volumes in that volume's cluster are fed into a tree of
 * VolumeJunctionTreeNode under a "/" root, which JunctionPaths exposes as a one-element list. The
 * add command normalises the typed text, writes it to the volume, then rebuilds the tree and
 * raises change notifications. Selecting a tree node writes that node's text to the volume
 * directly. Volumes lists the volumes of the cluster, or of the volume's own storage system when
 * it has no cluster.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System.Collections.Generic;
    using System.Linq;

    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    using Telerik.Windows.Controls.DragDrop;

    [AutoNotifyPropertyChanged]
    public partial class VolumeJunctionPathViewModel
    {
        /// <summary>
        /// The volume whose junction path is edited; the add command and the selected node both
        /// write to it.
        /// </summary>
        private readonly Volume volume;
        private string currentJunctionPath;
        private VolumeJunctionTreeNode root;
        private object selectedItem;

        public VolumeJunctionPathViewModel(Volume volume, IProvideUndo undoProvider)
        {
            this.volume = volume;
            this.UndoProvider = undoProvider;
            // Seeds the text box with the volume's current path, so AddJunctionPathString starts
            // filled when the volume already has one.
            this.currentJunctionPath = volume.JunctionPath;
            this.AttachCommands();
            // Init runs after the commands exist and builds root, which JunctionPaths later wraps
            // on first read.
            this.Init(volume);
        }

        public Volume Volume
        {
            get
            {
                return this.volume;
            }
        }

        public IProvideUndo UndoProvider { get; private set; }

        private IEnumerable<VolumeJunctionTreeNode> roots;

        /// <summary>
        /// Wraps the current root in a new single-element list and caches it in roots, so
        /// JunctionPaths shows whatever tree the last Init built.
        /// </summary>
        private IEnumerable<VolumeJunctionTreeNode> LoadRoots()
        {
            List<VolumeJunctionTreeNode> newRoots = new List<VolumeJunctionTreeNode>();
            
            newRoots.Add(this.root);
            this.roots = newRoots;
            return this.roots;
        }

        public IEnumerable<VolumeJunctionTreeNode> JunctionPaths
        {
            get
            {
                // The first read after construction builds the list; after that the cached list is
                // returned until a refresh replaces it.
                if (this.roots == null)
                {
                    this.roots = this.LoadRoots();
                }

                return this.roots;
            }
            set
            {
                this.roots = value;
            }
        }

        public IEnumerable<Volume> Volumes
        {
            get
            {
                // The chained navigation expects the volume to have an aggregate, controller and
                // storage system. The query is deferred and re-run on every enumeration, so a
                // caller sees volumes added since the last read.
                Cluster cluster = this.volume.Aggregate.Controller.StorageSystem.Cluster;

                if (cluster == null)
                {
                    return this.volume.Aggregate.Controller.StorageSystem.Controllers
                        .SelectMany(c => c.Aggregates)
                        .SelectMany(a => a.Volumes);
                }

                return cluster.StorageSystems
                        .SelectMany(s => s.Controllers)
                        .SelectMany(c => c.Aggregates)
                        .SelectMany(a => a.Volumes);
            }
            private set { }
        }
        
        public ComposableCommand AddJunctionPathCommand { get; private set; }
        public ComposableCommand DragCommand { get; private set; }
        public ComposableCommand DropCommand { get; private set; }

        private void Init(Volume volume)
        {
            this.InitTreeRoot();
            // Without a cluster the tree keeps only the bare root, while Volumes still falls back
            // to the storage system's own controllers.
            Cluster cluster = volume.Aggregate.Controller.StorageSystem.Cluster;
            if (cluster != null)
            {
                var volumes = cluster.StorageSystems
                    .SelectMany(s => s.Controllers)
                    .SelectMany(c => c.Aggregates)
                    .SelectMany(a => a.Volumes);
                foreach (Volume otherVolume in volumes)
                {
                    // Volumes with a null or empty junction path add nothing to the tree.
                    if (!string.IsNullOrEmpty(otherVolume.JunctionPath))
                    {
                        this.root.AddPath(otherVolume.JunctionPath);
                    }
                }
            }
            
        }

        public void InitTreeRoot()
        {
            // Replaces the tree rather than clearing it, so a rebuild drops paths that no volume
            // holds any more.
            this.root = new VolumeJunctionTreeNode("/", null);
        }

        private void AttachCommands()
        {
            this.AddJunctionPathCommand = new ComposableCommand(this.AddJunctionPath);
            this.DragCommand = new ComposableCommand((param) => this.DragSystem(param));
            this.DropCommand = new ComposableCommand((param) => this.DropSystem(param));
        }

        private void AddJunctionPath()
        {
            // DoAdd runs first so that the rebuilt tree already includes the path just assigned.
            this.DoAdd(this.AddJunctionPathString);
            this.CauseNonListenerTreeRefresh();

            
        }

        public void Refresh()
        {
            this.CauseNonListenerTreeRefresh();
        }

        private void CauseNonListenerTreeRefresh()
        {
            // The setter stores nothing; woven, the assignment only announces Volumes. The tree
            // binds JunctionPaths, so it is rebuilt from the volumes' paths and announced.
            this.Volumes = null;
            this.OldCauseNonListenerTreeRefresh();
            this.OnPropertyChanged("JunctionPaths");
        }

        private void OldCauseNonListenerTreeRefresh()
        {
            // Order matters: Init must replace root before LoadRoots wraps it, otherwise the list
            // would keep showing the old tree.
            this.Init(this.volume);
            this.JunctionPaths = null;
            this.JunctionPaths = LoadRoots();
        }

        private void DoAdd(string path)
        {
            // Appends a trailing slash to the trimmed text, so every path this method stores ends
            // in "/".
            path = string.Format("{0}/", VolumeJunctionTreeNode.TrimPath(path));

            // Empty text (a lone "/" after normalising) assigns nothing. Otherwise the volume is
            // only assigned when the normalised path differs from its current one, which avoids a
            // change notification and undo entry for an unchanged value.
            if (path != "/" && this.Volume.JunctionPath != path)
            {
                this.Volume.JunctionPath = path;
            }
        }

        public string AddJunctionPathString
        {
            get
            {
                // Never returns null; a volume with no path shows an empty box.
                return this.currentJunctionPath ?? string.Empty;
            }
            set
            {
                this.currentJunctionPath = value;
            }
        }

        private void DragSystem(object param)
        {
        }

        private void DropSystem(object param)
        {
            DragDropParameter dragDropParameter = param as DragDropParameter;
            
            IEnumerable<object> draggedItems = dragDropParameter.DraggedItem as IEnumerable<object>;
            object dropTargetItem = dragDropParameter.DroppedItem;
            OptionDictionary droppedOptionDictionary =
                dragDropParameter.ItemsSource as OptionDictionary;

          
            if (dragDropParameter.DragStatus == DragStatus.DropComplete)
            {
                if (draggedItems != null && droppedOptionDictionary != null)
                {
                    string draggedItem = draggedItems.FirstOrDefault() as string;

                    if (draggedItem != "/")
                    {
                    }
                }
            }
        }

       

        private void Delete(VolumeJunctionTreeNode n)
        {
            n.Delete(this.volume);
        }

        public object SelectedItem 
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                this.selectedItem = value;

                if (this.selectedItem is VolumeJunctionTreeNode)
                { 
                    // Writes the node's text straight to the volume, without DoAdd's normalising
                    // or unchanged-value check and without rebuilding the tree; selected objects
                    // of other types are only stored.
                    this.Volume.JunctionPath = this.selectedItem.ToString();
                }
            }
        }
    }
}
