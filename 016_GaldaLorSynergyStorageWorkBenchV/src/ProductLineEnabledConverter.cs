/*
 * Decides for a multi-binding whether a product family choice is enabled: Convert picks its inputs
 * out of the bound values and passes them to ProductLineEnabled, which the class also exposes as a
 * static method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{ 
	public class ProductLineEnabledConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Values are matched by type rather than position, so binding order does not matter,
			// and a missing value becomes null.
			var systems = values.Where(v => v is IEnumerable<StorageSystem>).FirstOrDefault() as IEnumerable<StorageSystem>;
			var family = values.Where(v => v is string).FirstOrDefault() as string;
			return ProductLineEnabled(systems, family);
		}

		/// <summary>
		/// Null systems or a null or empty family gives false; otherwise only the three families
		/// listed first return true and every other string returns false. The systems' contents are
		/// never read, only whether the sequence is present.
		/// </summary>
		public static bool ProductLineEnabled(IEnumerable<StorageSystem> systems, string family) {
			if (systems != null && !string.IsNullOrEmpty(family)) {
				switch (family) {
					case "FAS":
						return true;
					case "V-Series":
						return true;
					case "E-Series":
						return true;
					case "FlashRay":
						return false;
					default:
						return false;
				}
			}
			return false;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new System.NotImplementedException();
		}
	}
}
