/*
 * Turns the junction paths of volumes into a tree of path segments for WPF binding, and lets a
 * tree node be deleted by clearing the junction paths beneath it. PathConverter builds the tree
 * for a VServer from all of its volumes' paths, or for a single Volume from its own path only. It
 * returns the root's children, so the root itself is never shown. PathTreeNode splits each path on
 * '/' and merges shared prefixes into one child per segment. PathDeleteCommand takes a node as its
 * parameter and its Context as the details view model, deletes inside an undo group, then
 * refreshes that view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace
{
    public class PathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a VServer goes to the Volume overload, which returns null for
            // non-volumes.
            if (value is VServer)
                return PathConverter.Convert((VServer)value);
            return Convert(value as Volume);
        }

        public static IEnumerable<PathTreeNode> Convert(Volume v)
        {
            if (v == null || string.IsNullOrEmpty(v.JunctionPath)) return null;
            // The server's volume list, or null when the volume has no VServer, is handed down to
            // every node created below this root.
            var root = new PathTreeNode(v.VServer?.Volumes);
            root.AddPath(v.JunctionPath);
            // A path of "/vol1/data" yields one top node "vol1" with a single child "data".
            return root.Children;
        }

        public static PathTreeNode ConvertRoot(VServer vs)
        {
            if (vs != null)
            {
                var root = new PathTreeNode(vs.Volumes);
                // Paths that share a prefix merge: "/a/b" and "/a/c" give one "a" node with
                // children "b" and "c".
                foreach (var v in vs.Volumes)
                {
                    if (!string.IsNullOrEmpty(v.JunctionPath))
                    {
                        root.AddPath(v.JunctionPath);
                    }
                }
                return root;
            }
            return null;
        }

        public static IEnumerable<PathTreeNode> Convert(VServer vs)
        {
            if (vs != null)
                return ConvertRoot(vs).Children;
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class PathDeleteCommand : CommandWithUndoSupport 
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is PathTreeNode;
        }

       
        #region DependencyProperties

        public object Context { get { return GetValue(ContextProperty); } set { SetValue(ContextProperty, value); } }

        public static readonly DependencyProperty ContextProperty =
         DependencyProperty.Register("Context", typeof(object), typeof(PathDeleteCommand), new UIPropertyMetadata(null));

        #endregion DependencyProperties

        

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // The whole Volumes collection is passed as context, so every volume whose junction
            // path lies under the node is cleared, not just one.
            var viewModel = Context as GlobalNamespaceDetailsViewModel;
            ((PathTreeNode)parameter).Delete(viewModel.Volumes);
            viewModel.Refresh();
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("Delete Path {0}", parameter);
        }
    }

    [AutoNotifyPropertyChanged]
    public class PathTreeNode
    {
        /// <summary>
        /// Holds one path segment; it stays null for a root, which DisplayNode shows as "/".
        /// </summary>
        private string nodeValue;
        private PathTreeNode parent;
        /// <summary>
        /// Keyed by segment, so adding a segment that already exists under this node joins the
        /// existing child instead of adding a duplicate.
        /// </summary>
        private Dictionary<string, PathTreeNode> children;

        private IEnumerable<Volume> volumes;

        public PathTreeNode(IEnumerable<Volume> volumes, string initializer = null, PathTreeNode parent = null)
        {
            this.parent = parent;
            children = new Dictionary<string, PathTreeNode>();
            this.volumes = volumes;
            // The first segment becomes this node's value and the rest recurses: "a/b/c" gives
            // node "a", child "b", grandchild "c".
            if (initializer != null)
            {
                nodeValue = GetRoot(initializer);
                var subDirPath = GetSubDirPath(initializer);
                if (!string.IsNullOrEmpty(subDirPath))
                {
                    AddPath(subDirPath);
                }
            }
        }

        private bool expanded = true;
        public bool Expanded { get; set; }
        
        /// <summary>
        /// Backed by the expanded field, which starts true, so nodes begin expanded; the Expanded
        /// auto-property above is a separate value.
        /// </summary>
        public bool IsExpanded { get { return expanded; } set { expanded = value; } }

        public string DisplayNode { get { return (string.IsNullOrEmpty(nodeValue) ? "/" : nodeValue); } }

        public IEnumerable<PathTreeNode> Children { get { return children.Values; } }

        public IEnumerable<PathTreeNode> AllDescendants
        {
            // Lists direct children first, then each child's descendants, recursively.
            get { return Children.Concat(Children.SelectMany(c => c.AllDescendants)); }
        }

        public void AddPath(string path)
        {
            // Blank paths are ignored, which also ends the recursion once GetSubDirPath returns an
            // empty string.
            if (!string.IsNullOrWhiteSpace(path))
                AddOrJoin(path);
        }

        private void AddOrJoin(string path)
        {
            var root = GetRoot(path);
            if (children.ContainsKey(root))
            {
                children[root].AddPath(GetSubDirPath(path));
            }
            else
            {
                var child = new PathTreeNode(volumes, path, this);
                children.Add(root, child);
            }
        }

        public static string TrimPath(string path)
        {
            if (path == null) return null;
            return path.Trim(new char[] { '/', ' ' });
        }

        public static string GetRoot(string path)
        {
            var elements = TrimPath(path).Split('/');
            // "/a/b/" trims to "a/b", so the root segment is "a".
            return elements[0];
        }

        public static string GetSubDirPath(string path)
        {
            var trimmedPath = TrimPath(path);
            if (trimmedPath.Contains('/'))
            {
                // "a/b/c" gives "b/c".
                var subDirPath = trimmedPath.Substring(trimmedPath.IndexOf('/') + 1);
                return subDirPath;
            }
            return string.Empty;
        }

        public string FullPath()
        {
            var builder = new StringBuilder();
            if (parent != null)
                builder.Append(parent.FullPath()).Append('/');
            if (nodeValue != null)
                builder.Append(nodeValue);
            return builder.ToString();
        }

        public override string ToString()
        {
            return FullPath();
        }

        private IEnumerable<Volume> GetLocalVolumes(Volume volume)
        {
            // Gathers the volumes of every aggregate on every controller of every storage system
            // in the volume's cluster; empty when there is no cluster.
            var cluster = volume.Aggregate.Controller.StorageSystem.Cluster;
            if (cluster != null)
                return cluster.StorageSystems.
                   SelectMany(s => s.Controllers).SelectMany(c => c.Aggregates).SelectMany(a => a.Volumes);
            return Enumerable.Empty<Volume>();

        }

        public IEnumerable<Volume> Volumes { get { return volumes; } }
        

        /// <summary>
        /// Needs a parent, since after pruning its subtree the node removes itself from its
        /// parent's children by its segment key.
        /// </summary>
        public void Delete(object context = null)
        {
            InternalDelete(context);
            parent.children.Remove(nodeValue);
        }

        private void InternalDelete(object context = null)
        {
            // With a null context only the tree is pruned and no volume is changed.
            if (context != null)
                RemoveJunctionPathFromAnyVolumes(context);
            // ToList copies the children before recursing, because the dictionary is cleared right
            // after.
            Children.ToList().ForEach(c => c.InternalDelete(context));
            children.Clear();
        }

        private void RemoveJunctionPathFromAnyVolumes(object context = null)
        {
            var volume = context as Volume;
            // The context may be a volume collection, or a single Volume whose VServer's volumes
            // are then scanned.
            var volumes = context as IEnumerable<Volume> ?? (volume != null ? volume.VServer.Volumes : null);
            var canonicalPath = ToString();
            if (volumes != null)
            {
                foreach (var v in volumes)
                {
                    // Wrapping both paths in slashes keeps the prefix match on segment boundaries:
                    // node "/a/b" becomes "/a/b/", which matches "/a/b/c/" but not "/a/bc/".
                    if (!string.IsNullOrEmpty(v.JunctionPath) && CanonicalForm(v.JunctionPath).StartsWith(CanonicalForm(canonicalPath)))
                    {
                        v.JunctionPath = null;
                    }
                }
            }
        }

        private static string CanonicalForm(string path)
        {
            // "a/b/" becomes "/a/b/".
            return $"/{TrimPath(path)}/";
        }

        
    }
}
