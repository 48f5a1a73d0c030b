/*
 * Supplies site-member labels and a test of whether a member is placed at a given site. The
 * multi-value converter hands the first site member it finds to SiteMemberLabelConverter.
 */
using System;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
	public class SiteMemberLabelMultiValueConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Takes the first value that belongs to a site, so binding order decides which value
			// is labelled when several qualify.
			var value = values.Where(v => v is IBelongToSite).FirstOrDefault();
			if (value != null)
			{
				return SiteMemberLabelConverter.Convert(value, parameter);
			}
			return string.Empty;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
		
	}

	public static class ExtendsIBelongToSite
	{
		/// <summary>
		/// Embedded shelves never count as being at a site. A controller counts only when it has a
		/// storage system; if that system needs a single chassis, only its first controller counts.
		/// Any other member counts whenever its Site equals s.
		/// </summary>
		public static bool IsAtSite(this IBelongToSite m, Site s)
		{
			if (m.Site == s)
			{
				if (!(m is Shelf) || !(m as Shelf).IsEmbedded)
				{
					if (m is Controller && (m as Controller).StorageSystem != null && 
						((m as Controller).StorageSystem.NeedSingleChassis() ? ((object)m) == (((m as Controller).StorageSystem.Controllers.First())) : m.Site == s))
					{
						return true;
					}
					return !(m is Controller);
				}
			}
			return false;
		}
	}

    
}
