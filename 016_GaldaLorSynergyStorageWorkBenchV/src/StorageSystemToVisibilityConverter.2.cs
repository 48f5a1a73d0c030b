/*
 * Turns a storage system and a system type string into a visibility value for a single binding.
 * TypesMatch decides whether the system's bound platform model fits the requested type, and
 * BooleanToVisibility maps that answer to the string "Visible" or "Hidden".
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{ 
	public class StorageSystemToVisibilityConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return BooleanToVisibility(TypesMatch(value as StorageSystem, parameter as string));
		}

		private static string BooleanToVisibility(bool b) {
			if (!b) {
				return "Hidden";
			}
			return "Visible";
		}

		/// <summary>
		/// A null system or an empty type gives false. The first case is true for any platform
		/// model not in the series IsESeries checks, the second only for one in it, and every other
		/// string is false.
		/// </summary>
		public static bool TypesMatch(StorageSystem system, string systemType) {
			if (system != null && !string.IsNullOrEmpty(systemType)) {
				var platformModel = system.BoundPlatformIfKnown.PlatformModelRow;
				switch (systemType) {
					case "FAS":
						return !platformModel.IsESeries();
					case "ESeries":
						return platformModel.IsESeries();
					case "FlashRay":
						return false;
					default:
						return false;
				}
			}
			return false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new System.NotImplementedException();
		}
	}
}
