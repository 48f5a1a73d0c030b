using System;
using System.Linq;
using System.Windows.Data;
using System.Collections.Specialized;
using Telerik.Windows.Controls;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    /// <summary>
    /// Turns an IGroup into a view collection of member proxies that follows later Add and Remove
    /// changes to Members.
    /// </summary>
    public class IGroupMemberConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CompositeCollection memberCollection = new CompositeCollection();
            var iGroup = value as Model.Things.IGroup;
            // The handler is attached on every Convert call and never removed, so each conversion
            // of the same group adds another listener that keeps its collection alive.
            iGroup.Members.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(
                                                    (s, e) =>
                                                    {
                                                        // Only single-item Add and Remove are mirrored;
                                                        // Replace, Move and Reset leave the view collection
                                                        // out of step.
                                                        switch (e.Action)
                                                        {
                                                            case NotifyCollectionChangedAction.Add:
                                                                memberCollection.Insert(e.NewStartingIndex,
                                                         new IGroupMemberProxy(iGroup, e.NewItems[0].ToString()));
                                                                break;
                                                            case NotifyCollectionChangedAction.Remove:
                                                                memberCollection.RemoveAt(e.OldStartingIndex);
                                                                break;
                                                        }
                                                    });
            // Initial fill runs after subscribing, using a snapshot so the list is not enumerated
            // while it may change.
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
