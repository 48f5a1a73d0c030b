/*
 * Turns a group into a bindable collection of member proxies and keeps that collection in step
 * with the group's Members list. A static weak table caches one CompositeCollection per group, so
 * repeated conversions of the same group return the same instance. On the first conversion the
 * collection is filled with one IGroupMemberProxy per current member, and a CollectionChanged
 * handler then mirrors later adds and removes by index. Converting back throws
 * NotSupportedException.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class IGroupMemberConverter:IValueConverter
    {
        /// <summary>
        /// Keys are held weakly, so a group no longer referenced elsewhere can be collected
        /// together with its cached collection and the handler that captures it.
        /// </summary>
        private static readonly ConditionalWeakTable<Model.Things.IGroup, CompositeCollection> memberCollections =
            new ConditionalWeakTable<Model.Things.IGroup, CompositeCollection>();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var iGroup = value as Model.Things.IGroup;
            CompositeCollection memberCollection;
            if (memberCollections.TryGetValue(iGroup, out memberCollection))
                return memberCollection;
            memberCollection = new CompositeCollection();
            memberCollections.Add(iGroup, memberCollection);
            // The handler is attached once per group; later conversions of the same group
            // reuse the collection built here.
            iGroup.Members.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(
                                                    (s, e) =>
                                                    {
                                                        switch (e.Action)
                                                        {
                                                            case NotifyCollectionChangedAction.Add:
                                                                // Positions mirror Members by index; for example, a
                                                                // member added at index 2 of Members is inserted at
                                                                // slot 2 of the proxy collection, and a removal at
                                                                // index 0 drops slot 0.
                                                                memberCollection.Insert(e.NewStartingIndex,
                                                         new IGroupMemberProxy(iGroup, e.NewItems[0].ToString()));
                                                                break;
                                                            case NotifyCollectionChangedAction.Remove:
                                                                memberCollection.RemoveAt(e.OldStartingIndex);
                                                                break;
                                                        }
                                                    });
            // The initial fill appends in Members order so proxy indices line up with member
            // indices, which the index-based handler above relies on.
            iGroup.Members.ToList().ForEach(member =>
            {
                memberCollection.Add(new IGroupMemberProxy(iGroup, member));
            });
            return memberCollection;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
