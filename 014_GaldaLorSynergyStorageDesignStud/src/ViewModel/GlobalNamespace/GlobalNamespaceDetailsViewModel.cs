/*
 * Keeps an editor for a vserver's global namespace: a tree of junction paths and the list of the
 * vserver's volumes. Volumes get a junction path by drag and drop in either direction, and new
 * paths are typed in and added to the tree. Changes to any volume, or to the vserver's name, raise
 * change notices so that both the volume list and the path tree are read again. The selected path
 * and selected volume are bundled into one tuple that is used as a command parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.GlobalNamespace;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using Telerik.Windows.Controls.DragDrop;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace
{
	public class GlobalNamespaceDetailsViewModel : EditorViewModelBase
	{
		#region View Models Properties

		[AutoNotifyPropertyChanged]
		public IProvideUndo UndoProvider { get; private set; }

		[AutoNotifyPropertyChanged]
		public ScenarioModel Model { get; private set; }

		#endregion Properties

		public GlobalNamespaceDetailsViewModel(VServer vserver, IProvideUndo undoProvider)
		{
			this.ObjectTitle = "Namespace Details";
			// The field must be set before the next lines, because VServer, Volumes and
			// InitTreeRoot all read it.
			this.vserver = vserver;
			this.Model = (ScenarioModel)vserver.Model;
			// Renaming the vserver can rename its root volume; see OnVServerPropertyChanged.
			this.VServer.PropertyChanged += this.OnVServerPropertyChanged;
			this.UndoProvider = undoProvider;
			// The path tree is built before the volume handlers are attached, so volume notices
			// never find root null.
			this.NewPathViewModel(vserver);
			this.NewVolumesListViewModel(vserver);
		}

		public VServer VServer
		{
			get { return this.vserver; }
		}

		public GlobalNamespaceDetailsViewModel Self
		{
			get
			{
				return this;
			}
		}

		public override UserControl CreateView()
		{
			return new GlobalNamespaceDetailsView();
		}

		private string GetDefaultRootVolumeName()
		{
			return String.Format("{0}_root", this.VServer.Name);
		}

		/// <summary>
		/// Only a root volume whose name still ends in "_root" follows a rename. For example,
		/// renaming to "vs2" turns "vs1_root" into "vs2_root", while a root volume named "data"
		/// keeps its name.
		/// </summary>
		public void OnVServerPropertyChanged(object sender, PropertyChangedEventArgs arg)
		{
			if (arg.PropertyName == "Name")
			{
				if (this.VServer.RootVolume != null)
				{
					if (this.VServer.RootVolume.Name.EndsWith("_root"))
					{
						this.VServer.RootVolume.Name = GetDefaultRootVolumeName();
					}
				}
			}
		}

		#region Volumes

		/// <summary>
		/// Subscribes only to the volumes present at this point, so an edit to any of them
		/// re-raises both lists.
		/// </summary>
		private void NewVolumesListViewModel(VServer vserver)
		{
			AttachVolumesListCommands();

			foreach (var v in vserver.Volumes)
			{
				v.PropertyChanged += OnVolumePropertyChanged;
			}
		}

		public IEnumerable<Volume> Volumes
		{
			get
			{
				// A new list is returned on each read, so a "Volumes" notice always hands bindings
				// a fresh instance.
				return vserver.Volumes.ToList();
			}
		}

		public void OnVolumePropertyChanged(object sender, PropertyChangedEventArgs arg)
		{
			RefreshVolumes();
		}

		/// <summary>
		/// Refresh is called too, because a volume's junction path also shapes the path tree.
		/// </summary>
		public void RefreshVolumes()
		{
			OnPropertyChanged("Volumes");
			this.Refresh();
		}

		[AutoNotifyPropertyChanged]
		public ComposableCommand DragVolumeCommand { get; private set; }

		[AutoNotifyPropertyChanged]
		public ComposableCommand DropOnVolumeCommand { get; private set; }

		private void AttachVolumesListCommands()
		{
			DragVolumeCommand = new ComposableCommand(param => this.DragVolume(param));
			DropOnVolumeCommand = new ComposableCommand(param => this.DropOnVolume(param));
		}

		private void DragVolume(Object param)
		{
		}

		/// <summary>
		/// Acts only once the drop completes, and uses just the first dragged item. A path node
		/// dropped on a volume sets that volume's junction path to the node's string form.
		/// </summary>
		private void DropOnVolume(Object param)
		{
			var drgDrpParam = param as DragDropParameter;
			var dragged = drgDrpParam.DraggedItem as IEnumerable<object>;
			var dropped = drgDrpParam.DroppedItem;
			if (drgDrpParam.DragStatus == DragStatus.DropComplete && dragged != null)
			{
				var draggedItem = dragged.FirstOrDefault();
				var draggedPathTreeNode = draggedItem as PathTreeNode;
				var droppedVolume = dropped as Volume;

				if (draggedPathTreeNode != null && droppedVolume != null)
				{
					droppedVolume.JunctionPath = draggedPathTreeNode.ToString();
					RefreshVolumes();
				}
			}
		}

		#endregion

		#region Path Parsing

		private void NewPathViewModel(VServer vserver)
		{
			// "/" is the starting text of AddJunctionPathString.
			this.currentJunctionPath = "/";
			AttachPathCommands();
			Init(vserver.Volumes);
			// Whatever Init built, root ends up as the tree that PathConverter.ConvertRoot returns
			// for the vserver.
			root = PathConverter.ConvertRoot(vserver);
		}

		#endregion

		#region Path Tree Viewer

		public INotifiableCollection<Volume> VServerVolumes
		{
			get
			{
				return vserver.Volumes;
			}
		}

		public IEnumerable<PathTreeNode> PathTreeNodes
		{
			get
			{
				// The "/" node itself is left out, and only its children are exposed as top-level
				// items.
				return root.Children.ToList();
			}
		}

		private IEnumerable<PathTreeNode> BundleRoot()
		{
			List<PathTreeNode> ret = new List<PathTreeNode>();
			ret.Add(root);
			return ret;
		}

		[AutoNotifyPropertyChanged]
		public ComposableCommand AddJunctionPathCommand { get; private set; }

		[AutoNotifyPropertyChanged]
		public ComposableCommand DragPathCommand { get; private set; }

		[AutoNotifyPropertyChanged]
		public ComposableCommand DropOnPathCommand { get; private set; }

		// Path Tree Parser
		private VServer vserver;

		private string currentJunctionPath;

		private PathTreeNode root;

		/// <summary>
		/// Collects the volumes of every aggregate, controller and storage system in the volume's
		/// cluster. If the storage system has no cluster, root is left as it was.
		/// </summary>
		private void Init(Volume volume)
		{
			StorageSystem system = volume.Aggregate.Controller.StorageSystem;
			var cluster = system.Cluster;
			if (cluster != null)
			{
				var volumes = cluster.StorageSystems
									.SelectMany(s => s.Controllers)
									.SelectMany(c => c.Aggregates)
									.SelectMany(a => a.Volumes);
				this.Init(volumes);
			}
		}

		/// <summary>
		/// Starts from an empty "/" root, then adds each non-empty junction path. Volumes with no
		/// junction path add nothing.
		/// </summary>
		private void Init(IEnumerable<Volume> allVols)
		{
			this.InitTreeRoot();
			foreach (Volume v in allVols)
			{
				if (!String.IsNullOrEmpty(v.JunctionPath))
				{
					this.root.AddPath(v.JunctionPath);
				}
			}
		}

		public void InitTreeRoot()
		{
			this.root = new PathTreeNode(this.Volumes, "/", null);
		}

		private void AttachPathCommands()
		{
			AddJunctionPathCommand = new ComposableCommand(() => { this.AddJunctionPath(); });
			DragPathCommand = new ComposableCommand(param => this.DragPathNode(param));
			DropOnPathCommand = new ComposableCommand(param => this.DropOnPathNode(param));
		}

		private void AddJunctionPath()
		{
			this.DoAdd(AddJunctionPathString);
			this.Refresh();
		}

		public void Refresh()
		{
			this.ExpansionStates();
			this.OnPropertyChanged("PathTreeNodes");
		}

		/// <summary>
		/// Yields, lazily, the descendants whose IsExpanded is set.
		/// </summary>
		private IEnumerable<PathTreeNode> ExpansionStates()
		{
			var nodes = this.root.AllDescendants;
			return nodes.Where(d => d.IsExpanded);
		}

		private void DoAdd(String path)
		{
			this.DoAddToMeta(path);
		}

		private void DoAddToMeta(String path)
		{
			// A trailing "/" is always appended, so input that trims to nothing becomes "/", which
			// the check rejects. This keeps the root from being added under itself.
			path = String.Format("{0}/", PathTreeNode.TrimPath(path));
			if (!String.IsNullOrEmpty(path) && !"/".Equals(path))
			{
				this.root.AddPath(path);
			}
		}

		[AutoNotifyPropertyChanged]
		public String AddJunctionPathString
		{
			get
			{
				// Null is read as an empty string, so DoAdd never receives null.
				return this.currentJunctionPath ?? String.Empty;
			}
			set
			{
				this.currentJunctionPath = value;
			}
		}

		private void DragPathNode(Object param)
		{
		}

		private void DropOnPathNode(Object param)
		{
			var drgDrpParam = param as DragDropParameter;
			var dragged = drgDrpParam.DraggedItem as IEnumerable<object>;
			var dropped = drgDrpParam.DroppedItem as PathTreeNode;
			var dropSource = drgDrpParam.ItemsSource as OptionDictionary;

			// With an OptionDictionary as the item source, no change is made here.
			if (drgDrpParam.DragStatus == DragStatus.DropComplete && dragged != null)
			{
				var draggedItem = dragged.FirstOrDefault();
				if (dropSource != null)
				{
					if (draggedItem as String != "/")
					{
						return;
					}
				}
				else
				{
					var draggedVolume = draggedItem as Volume;
					if (draggedVolume != null && dropped != null)
					{
						// Holding Shift mounts the volume at the dropped node's own path. Without
						// Shift, the mapping is handed to
						// MapUnderJunctionPathToVolumeCommand.MapUnder.
						if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
						{
							this.AttachHere(draggedVolume, dropped);
							return;
						}
						else
						{
							this.AttachUnderHere(draggedVolume, dropped);
						}
					}
				}
			}
		}

		private void AttachHere(Volume vol, PathTreeNode pathNode)
		{
			vol.JunctionPath = pathNode.ToString();
			this.Refresh();
		}

		private void AttachUnderHere(Volume vol, PathTreeNode pathNode)
		{
			MapUnderJunctionPathToVolumeCommand.MapUnder(vol, pathNode);
			this.Refresh();
		}

		#endregion

		private object selectedPath;

		private object selectedVolume;

		[AutoNotifyPropertyChanged]
		public object SelectedPath
		{
			get
			{
				return this.selectedPath;
			}
			set
			{
				this.selectedPath = value;
				// Delete Path passes this as its command parameter.
				this.OnPropertyChanged("SelectedPath");
				this.OnPropertyChanged("SelectedPathToVolume");
			}
		}

		[AutoNotifyPropertyChanged]
		public object SelectedVolume
		{
			get
			{
				return this.selectedVolume;
			}
			set
			{
				this.selectedVolume = value;
				// UnMap passes this as its command parameter.
				this.OnPropertyChanged("SelectedVolume");
				this.OnPropertyChanged("SelectedPathToVolume");
			}
		}

		/// <summary>
		/// A new tuple of path, volume and this view model is built on each read. Both setters
		/// raise a change on it, so a command bound to it always receives the current pair.
		/// </summary>
		public object SelectedPathToVolume
		{
			get { return new Tuple<object, object, object>(this.SelectedPath, this.SelectedVolume, this); }
		}
	}
}
