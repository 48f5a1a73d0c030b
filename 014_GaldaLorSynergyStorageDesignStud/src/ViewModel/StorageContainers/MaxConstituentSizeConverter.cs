using System;
using System.Windows.Data;
using System.Globalization;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
	/// <summary>
	/// Provides implementation for <see cref="IValueConverter"/> for converting the value of <see cref="MaxDataSizeMiB"/> for display.
	/// </summary>
	public class MaxConstituentSizeConverter : IValueConverter
	{
		#region Methods
		/// <summary>
		/// Convert the value of <see cref="MaxDataSizeMiB"/> for display, the result depends on the parameter of VolumeStyle type.
		/// </summary>
		/// <param name="value"><see cref="MaxDataSizeMiB"/> property of a <see cref="VolumeConstituent"/></param>
		/// <param name="targetType">should be <see cref="Double"/></param>
		/// <param name="parameter">should be a string of "data" or "namespace"</param>
		/// <param name="culture">not used</param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var paraType = parameter as string;
			// The value must be a boxed long; any other type, or null, throws here.
			var size = (long)value;

			// Zero is replaced with a fixed display value: 100 for "data", 10 for "namespace". Any
			// other parameter leaves it unchanged.
			if (paraType == "data" && size == 0)
			{
				return 100d;
			}
			if (paraType == "namespace" && size == 0)
			{
				return 10d;
			}

			// Other sizes are converted to double for display.
			return (double)size;
		}

		/// <summary>
		/// Not used because all affect properties are readonly
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// all affect properties are readonly
			return value;
		}
		#endregion
	}
}
