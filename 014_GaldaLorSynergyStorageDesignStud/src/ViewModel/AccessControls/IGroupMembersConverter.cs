/*
 * Turns an IGroup into a view of display strings, one per member address, by finding the initiator
 * with that address among all hosts in the group's model. Any other input yields an empty view,
 * and converting back is not supported.
 */
using System;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class IGroupMembersConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            var iGroupMembers = new System.Collections.ObjectModel.Collection<string>();

            if (value is IGroup)
            {
                var iGroup = value as IGroup;
                foreach (string member in iGroup.Members)
                {
                    // All initiators of every host are searched, and the first one whose address
                    // equals the member is used.
                    var initiator = iGroup.Model.OfType<Host>().SelectMany(host => host.Initiators).Where(i => member.Equals(i.Address)).FirstOrDefault();
                    // For example, host H1 with address A and protocol P gives H1(A)[P].
                    if (initiator == null)
                    {
                        iGroupMembers.Add(member);
                        continue;
                    }
                    iGroupMembers.Add(string.Format("{0}({1})[{2}]", initiator.Host.Name,initiator.Address, initiator.Protocol));
                }
            }
            var view = new System.Windows.Data.CollectionViewSource { Source = iGroupMembers };
            return view.View;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
