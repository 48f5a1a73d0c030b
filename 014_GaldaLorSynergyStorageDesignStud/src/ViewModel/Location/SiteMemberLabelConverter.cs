/*
 * Builds display labels for site members and can put the rack position in front. Controllers and
 * shelves get descriptive names. A controller shows its own name, unless its storage system needs
 * a single chassis, in which case it shows the system name. A shelf shows its system name, its
 * stack name when set, and a description. The static Convert and helpers can be used without a
 * binding, and ConvertBack throws. Example: a controller named "c1" in rack 2 at position 5, with
 * the prefix requested, becomes "2:5 c1".
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location 
{
    public class SiteMemberLabelConverter : IValueConverter 
    {
        public object Convert(object memberValue, Type targetType, object prependPosition, CultureInfo culture) 
        {
            return Convert(memberValue, prependPosition);
        }

        public static object Convert(object memberValue, object prependPosition) 
        {
            var siteMember =  memberValue as IBelongToSite;
            // Prefixing is on only when the parameter is a boxed true. Any other value, including
            // null or the string "True", leaves it off.
            var prefix = prependPosition is bool && (bool)prependPosition;
            if (siteMember is Controller)
            {
                var desc = GetDisplayString(siteMember as Controller);
                if (prefix == false)
                {
                    return desc;
                }
                return string.Format("{0} {1}", GetPrependedPositionString(siteMember as IHaveRackPosition), desc);
            }

            if (siteMember is Shelf) 
            {
                var desc = GetDisplayString(siteMember as Shelf);
                if (prefix == false) 
                {
                    return desc;
                }
                return string.Format("{0} {1}", GetPrependedPositionString(siteMember as IHaveRackPosition), desc);
            }

            // For other site members, the prefix gives "rack:position" followed by ToString.
            // Without the prefix, or without a rack position, it gives plain ToString.
            if (siteMember != null) 
            {
                if (memberValue is IHaveRackPosition) 
                {
                    if (prefix) 
                    {
                        return GetDisplayString(memberValue as IHaveRackPosition);
                    }
                }
                return siteMember.ToString();
            }
            return memberValue == null ? null : memberValue.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            throw new NotImplementedException();
        }

        public static string GetDisplayString(IHaveRackPosition rackMember) 
        {
            return rackMember == null ? null : string.Format("{0} {1}", GetPrependedPositionString(rackMember), rackMember);
        }

        /// <summary>
        /// For example, rack 2, position 5 gives "2:5".
        /// </summary>
        public static string GetPrependedPositionString(IHaveRackPosition rackMember) 
        {
            return rackMember == null ? null : String.Format("{0}:{1}", rackMember.RackNumber, rackMember.PositionInRack);
        }

        /// <summary>
        /// With system "ss1" and stack "A", this gives "ss1:A-" followed by the description. A
        /// missing stack, or one with an empty name, drops the "A-" part. A shelf with no system
        /// keeps an empty system part before the colon.
        /// </summary>
        public static string GetDisplayString(Shelf s) 
        {
            if (s != null) 
            { 
                var ssname = s.StorageSystem != null ? s.StorageSystem.StorageSystemName : string.Empty;
                if (s.Stack != null && !string.IsNullOrEmpty(s.Stack.Name)) 
                {
                    return String.Format("{0}:{1}-{2}", ssname, s.Stack.Name, DescribesStacksAndShelvesAndDrives.GetDescription(s));
                }
                return String.Format("{0}:{1}", ssname, DescribesStacksAndShelvesAndDrives.GetDescription(s));
            }
            return string.Empty;
        }

        /// <summary>
        /// This dereferences StorageSystem, so a controller must belong to a storage system.
        /// </summary>
        public static string GetDisplayString(Controller c) 
        {
            if (c != null) 
            {
                return !c.StorageSystem.NeedSingleChassis() ? c.Name : c.StorageSystem.StorageSystemName;
            }
            return string.Empty;
        }
    }
} 
