/*
 * Provides WPF commands, value converters and helper types for editing storage containers such as
 * aggregates, volumes, qtrees and LUNs. Each command derives from CommandWithUndoSupport, does its
 * work in ExecuteInsideUndoGroup and names the step in GetOperationDescription. The delete
 * commands first close the editor when the Navigator's selected item is the one being deleted, and
 * only then call Delete on the model object. The converters map model values to bound UI values,
 * and the multi-value converters merge child collections into one CompositeCollection view.
 * VolumeJunctionTreeNode turns slash-separated junction paths into a tree, which the junction-path
 * converter displays and the junction-path delete command acts on across a cluster.
 */
using GaldaLor.Synergy.Model.Things;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using GaldaLor.Synergy.Core.Aspects;
  using GaldaLor.Synergy.Core.ModelSupport;
  using GaldaLor.Synergy.Core.ViewModelSupport;
  using GaldaLor.Synergy.CommonMath;
  using System.Collections.Generic;
  using StorageDesignStudio.ViewModelSupport;

  /// <summary>
  /// Clears a volume's snapshot schedule by setting the weekly, daily and hourly counts to "0" and
  /// emptying SnapSched; CanExecute enables it only for a Volume parameter.
  /// </summary>
  public class VolumeRemoveSnapshotScheduleCommand : CommandWithUndoSupport
  {
    protected override void ExecuteInsideUndoGroup(object parameter)
    {
      var volume = parameter as Volume;

      volume.SnapshotScheduleSettings["weekly"] = "0";
      volume.SnapshotScheduleSettings["daily"] = "0";
      volume.SnapshotScheduleSettings["hourly"] = "0";

      volume.SnapSched = string.Empty;
    }

    protected override string GetOperationDescription(object parameter)
    {
      return "remove snapshot schedule";
    }

    public override bool CanExecute(object parameter)
    {
      return (parameter is Volume);
    }
  }

  /// <summary>
  /// Writes a fixed schedule of 0 weekly, 2 daily and 6 hourly, with SnapSched set to the list
  /// 8,12,16,20.
  /// </summary>
  public class VolumeSetSnapshotScheduleToDefaultCommand : CommandWithUndoSupport
  {
    protected override void ExecuteInsideUndoGroup(object parameter)
    {
      var volume = parameter as Volume;

      volume.SnapshotScheduleSettings["weekly"] = "0";
      volume.SnapshotScheduleSettings["daily"] = "2";
      volume.SnapshotScheduleSettings["hourly"] = "6";

      volume.SnapSched = "8,12,16,20";
    }

    protected override string GetOperationDescription(object parameter)
    {
      return "set default snapshot schedule";
    }

    public override bool CanExecute(object parameter)
    {
      return (parameter is Volume);
    }
  }

  /// <summary>
  /// Switches Aggregate between a traditional volume and a plain aggregate, with the bool command
  /// parameter choosing the direction. Aggregate is a dependency property so XAML can bind it, and
  /// CanExecute only requires that it is set.
  /// </summary>
  public class SetUnsetTradVolumeCommand : CommandWithUndoSupport
  {
    public static readonly System.Windows.DependencyProperty AggregateProperty = System.Windows.DependencyProperty.Register(
      "Aggregate",
      typeof(Aggregate),
      typeof(SetUnsetTradVolumeCommand),
      new System.Windows.UIPropertyMetadata(null));

    public Aggregate Aggregate
    {
      get
      {
        return (Aggregate)GetValue(AggregateProperty);
      }

      set
      {
        SetValue(AggregateProperty, value);
      }
    }

    protected override void ExecuteInsideUndoGroup(object parameter)
    {
      var setTrad = (bool)parameter;
      var cont = Aggregate.Controller;

      // Setting trad: the flag is set first, and the name is replaced only while it still starts
      // with "aggr". For example, "aggr3" becomes DetermineNewVolName's result, while a
      // user-chosen name is kept. The dummy-volume helper is called after the flag is already
      // true.
      if (setTrad)
      {
        Aggregate.IsTradVolume = true;
        if (Aggregate.Name.StartsWith("aggr"))
        {
          Aggregate.Name = cont.DetermineNewVolName();
        }

        UILibrary.Util.TraditionalVolumeHelper.CreateDummaryVolumeIfAggregateIsTradVolume(Aggregate);
      }
      else
      {
        // Unsetting runs in reverse order: the dummy volume is removed while IsTradVolume is still
        // true, and only then is the flag cleared. A "vol"-prefixed name is then replaced with the
        // next uncontested "aggr" name.
        UILibrary.Util.TraditionalVolumeHelper.RemoveTraditionalDummyVolumeIfNeed(Aggregate);
        Aggregate.IsTradVolume = false;
        if (Aggregate.Name.StartsWith("vol"))
        {
          Aggregate.Name = cont.GetNextUncontestedAggregateName("aggr");
        }
      }
    }

    protected override string GetOperationDescription(object parameter)
    {
      // A true parameter describes the switch to a traditional volume, and false describes the
      // switch back to an aggregate.
      return (bool)parameter ? "Set as traditional volume" : "Set as aggregate";
    }

    public override bool CanExecute(object parameter)
    {
      if (Aggregate == null)
      {
        return false;
      }

      return true;
    }
  }

  /// <summary>
  /// Chooses the "CModeAggregate" or "SevenModeAggregate" resource from the owning storage system's
  /// IsCMode flag. FindResource searches upward from the container element, so both keys must be
  /// reachable from it.
  /// </summary>
  public class AggregateDataTemplateSelector : System.Windows.Controls.DataTemplateSelector
  {
    public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
    {
      var cont = container as System.Windows.FrameworkElement;
      var aggr = item as GaldaLor.Synergy.Model.Things.Aggregate;

      // Select the DataTemplate from the application resources:
      return aggr.Controller.StorageSystem.IsCMode ? cont.FindResource("CModeAggregate") as System.Windows.DataTemplate : cont.FindResource("SevenModeAggregate") as System.Windows.DataTemplate;
    }
  }

  /// <summary>
  /// Radio-button converter: Convert returns true when the bound AggregateType equals the enum name
  /// given as ConverterParameter, matched case-insensitively. A null value or parameter yields
  /// false, and an unparseable parameter throws NotSupportedException.
  /// </summary>
  public class AggregateModeConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null || parameter == null)
      {
        return false;
      }

      AggregateType parsedParameter;
      var success = Enum.TryParse(parameter as string, true, out parsedParameter);

      if (!success)
      {
        throw new NotSupportedException();
      }

      return ((AggregateType)value) == parsedParameter;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var isChecked = (bool)value;
      if (isChecked)
      {
        AggregateType parsedParameter;
        var success = Enum.TryParse(parameter as string, true, out parsedParameter);

        if (!success)
        {
          throw new NotSupportedException();
        }

        return parsedParameter;
      }

      // Unchecking returns UnsetValue so the binding leaves the source unchanged; only the button
      // being checked writes its parsed type back.
      return System.Windows.DependencyProperty.UnsetValue;
    }
  }

  /// <summary>
  /// Uses the same radio-button pattern for SnapLockType. Here a value that is not a SnapLockType,
  /// or a parameter that cannot be parsed, throws ArgumentOutOfRangeException instead of returning
  /// false.
  /// </summary>
  public class AggregateSnapLockConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (!(value is SnapLockType))
      {
        throw new ArgumentOutOfRangeException(nameof(value), value, "must be SnapLockType");
      }

      var mode = (SnapLockType)value;
      var parsedParameter = ConvertSnapLockTypeFromParameter(parameter);

      return mode == parsedParameter;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var isChecked = (bool)value;
      if (!isChecked)
      {
        return System.Windows.DependencyProperty.UnsetValue;
      }

      return ConvertSnapLockTypeFromParameter(parameter);
    }

    /// <summary>
    /// Used by both directions; the parameter string is parsed case-insensitively into the enum.
    /// </summary>
    private static SnapLockType ConvertSnapLockTypeFromParameter(object parameter)
    {
      SnapLockType parsedParameter;
      var success = Enum.TryParse(parameter as string, true, out parsedParameter);

      if (!success)
      {
        throw new ArgumentOutOfRangeException(nameof(parameter), parameter, "not parseable to SnapLockType");
      }

      return parsedParameter;
    }
  }

  /// <summary>
  /// Builds one CompositeCollection from the bound values in their given order, and skips values of
  /// any other type. Vserver collections become a DeriveIndex view holding only vservers whose
  /// VserverType is data. A volume collection is wrapped in UnAssignedCmodeVolumes and added as a
  /// single item, not expanded.
  /// </summary>
  public class ClusterStorageContainerNavigationConverter : System.Windows.Data.IMultiValueConverter
  {
    public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var collections = new System.Windows.Data.CompositeCollection();

      foreach (var value in values)
      {
        var vservers = value as ReadOnlyNotifiableCollection<VServer>;
        var volumes = value as ReadOnlyNotifiableCollection<Volume>;

        if (vservers != null)
        {
          collections.Add(new System.Windows.Data.CollectionContainer { Collection = vservers.DeriveIndex(v => v.VserverType == VServerType.data, this) });
        }
        else if (volumes != null)
        {
          collections.Add(new UnAssignedCmodeVolumes(volumes));
        }
      }

      var cvs = new System.Windows.Data.CollectionViewSource { Source = collections };
      // The composite is returned through a CollectionViewSource view rather than handed over
      // directly.
      return cvs.View;
    }

    public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new System.NotSupportedException();
    }
  }

  /// <summary>
  /// Shows one of two elements, told apart by the parameter. A null or false value shows the
  /// "controller" element, and true shows the "vserver" one. Any other parameter string is always
  /// Collapsed.
  /// </summary>
  public class ControllerVServerVisibilityConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
      {
        return (string)parameter == "controller" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
      }

      var isVdmMode = (bool)value;
      if (isVdmMode)
      {
        return (string)parameter == "vserver" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
      }

      return (string)parameter == "controller" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new System.NotSupportedException();
    }
  }

  /// <summary>
  /// Deletes an aggregate after moving the editor off it when it is the current selection.
  /// </summary>
  public class DeleteAggregateCommand : CommandWithUndoSupport
  {
    public override bool CanExecute(object parameter)
    {
      return (parameter is Aggregate);
    }

    protected override void ExecuteInsideUndoGroup(object parameter)
    {
      // Navigator is cast to StorageContainersViewModel to read SelectedItem. When the item being
      // deleted is selected, the editor is switched to null first so it no longer shows the
      // deleted object.
      var selectedItem = ((Navigator as StorageContainersViewModel).SelectedItem);
      if (selectedItem != null && selectedItem.Equals(parameter))
      {
        Navigator.SwitchToEditor(null);
      }

      ((Aggregate)parameter).Delete();
    }

    protected override string GetOperationDescription(object parameter)
    {
      return $"delete aggregate {((Aggregate)parameter).Name}";
    }
  }

  /// <summary>
  /// Same pattern for a LUN, which the description names by its RelativePath.
  /// </summary>
  public class DeleteLunCommand : CommandWithUndoSupport
  {
    public override bool CanExecute(object parameter)
    {
      return (parameter is Lun);
    }

    protected override void ExecuteInsideUndoGroup(object parameter)
    {
      var selectedItem = ((Navigator as StorageContainersViewModel).SelectedItem);
      if (selectedItem != null && selectedItem.Equals(parameter))
      {
        Navigator.SwitchToEditor(null);
      }

      ((Lun)parameter).Delete();
    }

    protected override string GetOperationDescription(object parameter)
    {
      return $"delete lun {((Lun)parameter).RelativePath}";
    }
  }

  /// <summary>
  /// Same pattern for a qtree, which the description names by its Name.
  /// </summary>
  public class DeleteQtreeCommand : CommandWithUndoSupport
  {
    public override bool CanExecute(object parameter)
    {
      return (parameter is Qtree);
    }

    protected override void ExecuteInsideUndoGroup(object parameter)
    {
      var selectedItem = ((Navigator as StorageContainersViewModel).SelectedItem);
      if (selectedItem != null && selectedItem.Equals(parameter))
      {
        Navigator.SwitchToEditor(null);
      }

      ((Qtree)parameter).Delete();
    }

    protected override string GetOperationDescription(object parameter)
    {
      return $"delete qtree {((Qtree)parameter).Name}";
    }
  }

  /// <summary>
  /// Same pattern for a volume. CanExecute refuses a volume that is its vserver's RootVolume or an
  /// InfiniVol constituent.
  /// </summary>
  public class DeleteVolumeCommand : CommandWithUndoSupport
  {
    public override bool CanExecute(object parameter)
    {
      return (parameter is Volume) && CanVolumebeDeleted((Volume)parameter);
    }

    protected override void ExecuteInsideUndoGroup(object parameter)
    {
      var selectedItem = ((Navigator as StorageContainersViewModel).SelectedItem);
      if (selectedItem != null && selectedItem.Equals(parameter))
      {
        Navigator.SwitchToEditor(null);
      }

      ((Volume)parameter).Delete();
    }

    private bool CanVolumebeDeleted(Volume volume)
    {
      return !(volume.VServer != null && volume.VServer.RootVolume == volume) && !(volume.IsInfiniVolConstituent);
    }

    protected override string GetOperationDescription(object parameter)
    {
      return $"delete volume {((Volume)parameter).Name}";
    }
  }

  /// <summary>
  /// Presents one LUN/igroup pair as a row whose Exists flag creates or deletes the mapping between
  /// them.
  /// </summary>
  [SuppressMessage("Microsoft.Style", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "created by data bindings")]
  public class LunMappingProxy
  {
    private readonly LunMapping mapping;

    private readonly Lun lun;

    private readonly IGroup igroup;

    private readonly string hostNames;

    private readonly bool deleteIgroupWhenDeletingMapping;

    private bool exists;

    public LunMappingProxy(Lun lun, IGroup igroup, string hostNames)
    {
      this.lun = lun;
      this.igroup = igroup;
      this.hostNames = hostNames;
      // Takes the existing mapping of this LUN to this igroup, or else a detached placeholder with
      // Address -1. Single throws if more than one mapping links the pair.
      this.mapping = lun.LunMappings.Where(m => m.IGroup == igroup).DefaultIfEmpty(new LunMapping { Address = -1 }).Single();
      // The placeholder has no Lun, so Exists starts false for it.
      this.exists = mapping.Lun != null;
      // An igroup with no Model counts as automatic and is deleted together with its mapping.
      this.deleteIgroupWhenDeletingMapping = igroup.Model == null;
    }

    public bool IsAutomatic
    {
      get
      {
        return deleteIgroupWhenDeletingMapping;
      }
    }

    public IGroup IGroup
    {
      get { return igroup; }
    }

    public string HostNames
    {
      get { return hostNames; }
    }

    public int Address
    {
      get
      {
        return mapping.Address;
      }

      set
      {
        mapping.Address = value;
      }
    }

    public bool Exists
    {
      get { return exists; }

      set
      {
        // Assigning the current value does nothing; otherwise the field changes first, then the
        // mapping is created or deleted.
        if (value != exists)
        {
          exists = value;

          if (value)
          {
            CreateMapping();
          }
          else
          {
            DeleteMapping();
          }
        }
      }
    }

    /// <summary>
    /// Links the existing or placeholder mapping object to the LUN and igroup. An igroup without a
    /// controller is given the controller of the aggregate that holds the LUN's volume.
    /// </summary>
    private void CreateMapping()
    {
      mapping.Lun = lun;
      mapping.IGroup = igroup;

      if (igroup.Controller == null)
      {
        igroup.Controller = lun.Volume.Aggregate.Controller;
      }
    }

    private void DeleteMapping()
    {
      mapping.Delete();
      if (deleteIgroupWhenDeletingMapping)
      {
        igroup.Delete();
      }
    }
  }

  /// <summary>
  /// The parameter names the unit passed to SizeConverter. Convert expects a boxed long and
  /// truncates its result to long, while ConvertBack expects a decimal and returns bytes.
  /// </summary>
  public class ByteToBinaryUnitConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var val = (long)value;
      return (long)GaldaLor.Synergy.CommonMath.Units.SizeConverter.ConvertByteToSizeInUnit(val, parameter as string);
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var val = (decimal)value;
      return GaldaLor.Synergy.CommonMath.Units.SizeConverter.ConvertSizeToByte(val, parameter as string);
    }
  }

  /// <summary>
  /// Wraps a volume collection so it enters a composite collection as one item.
  /// </summary>
  public class UnAssignedCmodeVolumes
  {
    public INotifiableCollection<Volume> Volumes { get; private set; }

    public UnAssignedCmodeVolumes(INotifiableCollection<Volume> volumes)
    {
      Volumes = volumes;
    }
  }

  /// <summary>
  /// Returns the top-level nodes of a tree built from the volume's junction path; for example,
  /// "/a/b" yields node "a" with child "b". It returns null for a non-volume or an empty path.
  /// </summary>
  public class VolumeJunctionPathConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var volume = value as Volume;

      if (volume != null && !string.IsNullOrEmpty(volume.JunctionPath))
      {
        var vnodeHead = new VolumeJunctionTreeNode();
        vnodeHead.AddPath(volume.JunctionPath);
        return vnodeHead.Children;
      }

      return null;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }

  /// <summary>
  /// Context must be a VolumeJunctionPathViewModel, which supplies the volume for the delete and is
  /// refreshed afterward so the displayed tree is rebuilt.
  /// </summary>
  public class VolumeJunctionPathDeleteCommand : CommandWithUndoSupport
  {
    public static readonly System.Windows.DependencyProperty ContextProperty = System.Windows.DependencyProperty.Register(
      "Context",
      typeof(Object),
      typeof(VolumeJunctionPathDeleteCommand),
      new System.Windows.UIPropertyMetadata(null));

    public override bool CanExecute(object parameter)
    {
      return parameter is VolumeJunctionTreeNode;
    }

    public Object Context
    {
      get
      {
        return GetValue(ContextProperty);
      }

      set
      {
        SetValue(ContextProperty, value);
      }
    }

    protected override void ExecuteInsideUndoGroup(object parameter)
    {
      var ctx = Context as VolumeJunctionPathViewModel;
      ((VolumeJunctionTreeNode)parameter).Delete(ctx.Volume);
      ctx.Refresh();
    }

    protected override string GetOperationDescription(object parameter)
    {
      // The parameter is formatted through ToString, which gives a node path such as "/a/b".
      return $"Delete Volume Junction Path {parameter}";
    }
  }

  [AutoNotifyPropertyChanged]
  public class VolumeJunctionTreeNode
  {
    private string nodeValue;
    private VolumeJunctionTreeNode parent;
    private Dictionary<string, VolumeJunctionTreeNode> children;

    /// <summary>
    /// For an initializer such as "a/b/c", the node takes "a" as its value and adds "b/c" as its
    /// children, one level per segment. With no initializer it is a head node with a null value.
    /// </summary>
    public VolumeJunctionTreeNode(string initializer = null, VolumeJunctionTreeNode parent = null)
    {
      this.parent = parent;
      children = new Dictionary<string, VolumeJunctionTreeNode>();

      if (initializer != null)
      {
        nodeValue = GetRoot(initializer);
        var subPath = GetSubDirPath(initializer);
        if (!string.IsNullOrEmpty(subPath))
        {
          AddPath(subPath);
        }
      }
    }

    public string DisplayNode
    {
      get
      {
        // A null or empty value shows as "/".
        return string.IsNullOrEmpty(nodeValue) ? "/" : nodeValue;
      }
    }

    public IEnumerable<VolumeJunctionTreeNode> Children
    {
      get
      {
        return children.Values;
      }
    }

    public void AddPath(string path)
    {
      this.AddOrJoin(path);
    }

    /// <summary>
    /// A first segment that already exists merges the rest of the path into that child. For
    /// example, adding "a/c" to a tree holding "a/b" gives "a" the two children "b" and "c".
    /// </summary>
    private void AddOrJoin(string path)
    {
      string start = GetRoot(path);
      if (children.ContainsKey(start))
      {
        children[start].AddPath(GetSubDirPath(path));
      }
      else
      {
        // The whole path is passed on, and the child's constructor keeps the first segment and
        // adds the remainder below itself.
        var child = new VolumeJunctionTreeNode(path, this);
        children.Add(start, child);
      }
    }

    /// <summary>
    /// Strips leading and trailing slashes and spaces, so " /a/b/ " becomes "a/b".
    /// </summary>
    public static string TrimPath(string path)
    {
      return path.Trim('/', ' ');
    }

    public static string GetRoot(string path)
    {
      var split = TrimPath(path).Split('/');
      return split.First();
    }

    /// <summary>
    /// "a/b/c" yields "b/c", and a single segment yields an empty string.
    /// </summary>
    public static string GetSubDirPath(string path)
    {
      var p = TrimPath(path);
      return p.Contains('/') ? p.Substring(p.IndexOf('/') + 1) : string.Empty;
    }

    public override string ToString()
    {
      // Builds the path by recursing to the root. A head node with a null value contributes
      // nothing, so its children start with "/", for example "/a/b".
      var sb = new System.Text.StringBuilder();
      if (parent != null)
      {
        sb.Append(parent.ToString()).Append('/');
      }

      if (nodeValue != null)
      {
        sb.Append(nodeValue);
      }

      return sb.ToString();
    }

    /// <summary>
    /// Clears JunctionPath on every volume in every storage system of the context volume's cluster
    /// whose path lies at or under this node. Nothing changes when the volume has no cluster. The
    /// context must be a Volume.
    /// </summary>
    public void Delete(object context = null)
    {
      var volume = context as Volume;
      var path = this.ToString();
      var cluster = volume.Aggregate.Controller.StorageSystem.Cluster;
      if (cluster != null)
      {
        var volumes = from s in cluster.StorageSystems from c in s.Controllers from a in c.Aggregates from v in a.Volumes select v;

        foreach (var v in volumes)
        {
          // Both sides are compared as "/a/b/": deleting "/a" clears "a", "/a/" and "/a/b" but
          // not "ab/c", and deleting the root "/" (path "") clears every path.
          if (!string.IsNullOrEmpty(v.JunctionPath) && $"/{TrimPath(v.JunctionPath)}/".StartsWith($"{path}/"))
          {
            v.JunctionPath = null;
          }
        }
      }
    }
  }

  /// <summary>
  /// Merges the bound qtree and LUN collections, in their given order, into one CompositeCollection
  /// view. Values of any other type are skipped.
  /// </summary>
  public class VolumeNavigationConverter : System.Windows.Data.IMultiValueConverter
  {
    public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var collections = new System.Windows.Data.CompositeCollection();

      foreach (var value in values)
      {
        var qtrees = value as ReadOnlyNotifiableCollection<Qtree>;
        var luns = value as ReadOnlyNotifiableCollection<Lun>;

        if (qtrees != null)
        {
          collections.Add(new System.Windows.Data.CollectionContainer { Collection = qtrees });
        }
        else if (luns != null)
        {
          collections.Add(new System.Windows.Data.CollectionContainer { Collection = luns });
        }
      }

      var cvs = new System.Windows.Data.CollectionViewSource { Source = collections };
      return cvs.View;
    }

    public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
