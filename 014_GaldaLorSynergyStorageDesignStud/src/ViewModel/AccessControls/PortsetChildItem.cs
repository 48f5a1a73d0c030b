/*
 * Supports the portset editor with three pieces. One multi-value converter decides whether the
 * controller choice stays editable. Another builds checkbox rows for the ports of a controller or
 * the LIFs of a VServer, and each row adds or removes that port's or LIF's mapping on the portset.
 * A row stores no checked state: IsChecked searches the portset's mapping collection on each read.
 * Each row subscribes to that collection through a listener that holds the row weakly, and every
 * change to the collection, whichever member it concerns, raises IsChecked on each live row so its
 * checkbox reads the value again.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    using System;
    using System.Linq;
    using System.Windows.Data;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.Model.Things;
    using Core.Aspects;
    using System.Windows;
    using System.Windows.Controls;
    using GaldaLor.Synergy.CommonMath;

    /// <summary>
    /// values[0] must be the portset's port mappings and values[1] its LIF mappings; a value of any
    /// other type counts as empty.
    /// </summary>
    public class PortsetControllerEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
			// portsets have only ports or vserver LIFs, but not both
            var ports = values[0] as INotifiableCollection<PortBelongsToPortset>;
			var lifs = values[1] as INotifiableCollection<LIFBelongsToPortset>;

			// Example: two port mappings and a null LIF value give false; true comes back only
			// when neither holds an entry.
			if((ports != null && ports.Count > 0) || (lifs != null && lifs.Count > 0))
			{
			 	return false;
			}

			return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    [AutoNotifyPropertyChanged]
    public partial class PortsetChildItem
    {
        /// <summary>
        /// Both are fixed by the constructor; childItem holds either a PhysicalBlockPort or a LIF,
        /// and every member below branches on which.
        /// </summary>
        private Portset portset;
        private object childItem;

        /// <summary>
        /// The handler holds this item only weakly, so the portset's mapping collection does not
        /// keep it alive; a handler whose item is gone detaches on the next change.
        /// </summary>
        public PortsetChildItem(Portset portset, PhysicalBlockPort port)
        {
            this.portset = portset;
            this.childItem = port;

            this.portset.PortMappings.CollectionChanged += new MappingsListener(this, portset).OnPortMappingsChanged;
        }

        public PortsetChildItem(Portset portset, LIF lif)
        {
            this.portset = portset;
            this.childItem = lif;

            this.portset.LifMappings.CollectionChanged += new MappingsListener(this, portset).OnLifMappingsChanged;
        }

        /// <summary>
        /// Holds the portset strongly, unlike the item, so a handler can still reach the collection
        /// to unsubscribe itself once the item is collected.
        /// </summary>
        private sealed class MappingsListener
        {
            private readonly WeakReference item;
            private readonly Portset source;

            public MappingsListener(PortsetChildItem item, Portset source)
            {
                this.item = new WeakReference(item);
                this.source = source;
            }

            public void OnPortMappingsChanged(object o, object e)
            {
                var target = item.Target as PortsetChildItem;
                if(target == null)
                {
                    // Removing the method group of this same instance builds a delegate equal to
                    // the subscribed one, so only this handler is detached.
                    source.PortMappings.CollectionChanged -= OnPortMappingsChanged;
                    return;
                }
                ((IHaveOnPropertyChangedMethod)(object)target).OnPropertyChanged("IsChecked");
            }

            public void OnLifMappingsChanged(object o, object e)
            {
                var target = item.Target as PortsetChildItem;
                if(target == null)
                {
                    source.LifMappings.CollectionChanged -= OnLifMappingsChanged;
                    return;
                }
                ((IHaveOnPropertyChangedMethod)(object)target).OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// A constructor given a null port or LIF leaves childItem null, which matches neither
        /// type, so reading Name then throws.
        /// </summary>
        public string Name
        {
            get
            {
                if(childItem is LIF)
                {
                    return ((LIF)childItem).Name;
                }
                else if(childItem is PhysicalBlockPort)
                {
                    return ((PhysicalBlockPort)childItem).Name;
                }

                throw new NotSupportedException();
            }
        }

        public bool IsChecked
        {
            get
            {
                if(childItem is LIF)
                {
                    // childItem is typed object, so == here is reference equality: the row is
                    // checked only if a mapping points at this exact LIF instance.
                    return portset.LifMappings.Where(l => l.Lif == childItem).Any();
                }
                else if(childItem is PhysicalBlockPort)
                {
                    return portset.PortMappings.Where(p => p.Port == childItem).Any();
                }

                throw new NotSupportedException();
            }
            set
            {
                if(value == true)
                {
                    this.AddChildItem();
                }
                else
                {
                    this.RemoveChildItem();
                }
            }
        }

        /// <summary>
        /// Only a new mapping object is created and its two ends set; nothing here inserts it into
        /// the portset's collections or looks for an existing mapping, so setting IsChecked to true
        /// twice creates two mappings.
        /// </summary>
        private void AddChildItem()
        {
            if(childItem is PhysicalBlockPort)
            {
                var mapping = new PortBelongsToPortset();
                mapping.Port = (PhysicalBlockPort)childItem;
                mapping.Portset = this.portset;
            }
            else if(childItem is LIF)
            {
                var mapping = new LIFBelongsToPortset();
                mapping.Lif = (LIF)childItem;
                mapping.Portset = this.portset;
            }
        }

        /// <summary>
        /// The flag a port must carry to be offered as a member: FCP maps to FibreChannel and iSCSI
        /// to ISCSI. Every other type, Mixed included, maps to Unknown, which is zero, so every
        /// port carries it.
        /// </summary>
        public static Enum GetPortTypeFlag(PortsetType portsetType)
        {
            // The flag is returned boxed as Enum so callers can pass it to Enum.HasFlag, which
            // throws if the value being tested is not also a PortType.
            switch(portsetType)
            {
                case PortsetType.FCP:
                    return PortType.FibreChannel; 
                case PortsetType.iSCSI:
                    return PortType.ISCSI;
                default:
                    return PortType.Unknown;
            }
        }

        private void RemoveChildItem()
        {
            if(childItem is PhysicalBlockPort)
            {
                // Every mapping that points at this port is matched, so any duplicates are all
                // handed to DeleteAll.
                portset.PortMappings
                    .Where(p => p.Port == (PhysicalBlockPort)childItem)
                    .DeleteAll();
            }
            else if(childItem is LIF)
            {
                portset.LifMappings
                    .Where(l => l.Lif == (LIF)childItem)
                    .DeleteAll();
            }
        }
    }

    public class PortsetsChildItemsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var compositeCollection = new CompositeCollection();

            // If values[1] is not a Portset, this is null. Reading its type or building any child
            // item then throws. values[2], the portset's Type, only makes the list refill when the
            // type changes.
            var portset = values[1] as Portset;

            // values[0] decides whether port rows or LIF rows are built; any other value gives an
            // empty list.
            if(values[0] is Controller)
            {
                var controller = values[0] as Controller;

                // Ports configured as initiators are left out. The rest must carry the portset
                // type's flag and are listed by name.
                var possibleChildItems = controller.Ports.OfType<PhysicalBlockPort>().Where(
                    port => port.IsCurrentlyConfiguredAsAnInitiator() == false)
                        .Where(
                            port => port.Type.HasFlag(PortsetChildItem.GetPortTypeFlag(portset.Type)))
                        .OrderBy(port => port.Name);

                foreach(PhysicalBlockPort port in possibleChildItems)
                {
                    // A new row is built on each conversion, and each one subscribes a listener to
                    // the portset's PortMappings that stays attached until a change arrives after
                    // that row is collected.
                    compositeCollection.Add(new PortsetChildItem(portset, port));
                }
            }
            else if(values[0] is VServer)
            {
                var vserver = values[0] as VServer;

                // A LIF is kept only if its Port is a PhysicalBlockPort that is not an initiator;
                // the type test runs first, so a LIF with a null Port is dropped before any method
                // is called on it. Example: for an FCP portset, a LIF whose port's Type lacks
                // FibreChannel is dropped. Rows are sorted by the LIF's Name.
                var possibleChildItems = vserver.LogicalInterfaces
                    .Where(l => l.Port is PhysicalBlockPort && l.Port.IsCurrentlyConfiguredAsAnInitiator() == false)
                    .Where(l => l.Port.Type.HasFlag(PortsetChildItem.GetPortTypeFlag(portset.Type)))
                    .OrderBy(port => port.Name);

                foreach(LIF lif in possibleChildItems)
                {
                    compositeCollection.Add(new PortsetChildItem(portset, lif));
                }
            }

            return compositeCollection;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
