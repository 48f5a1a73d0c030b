using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
	/// <summary>
	/// Provides a converter for determining the visibility of flash pool related UI elements.
	/// </summary>
	public class FlashPoolVisibilityConverter : IMultiValueConverter
	{
		/// <summary>
		/// Convert to corresponding visibility.
		/// <b>this method contains business logic of determining flash pool visibility and is tightly coupled with Aggregate model object.</b>
		/// </summary>
		/// <param name="values"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			var aggr = values[0] as Aggregate;
			// Hidden rather than Collapsed, so a missing aggregate or controller still keeps the
			// element's layout space.
			if (aggr == null || aggr.Controller == null) return Visibility.Hidden;
			
			// values[1] and values[2] are unboxed straight to bool; an unset binding value would
			// throw here.
			var is32bit = (bool)values[1];
			var current = (bool)values[2];
			
			// An aggregate that is already flash pool stays visible even on an unsupported system,
			// so the setting can still be seen and undone.
			return current ? Visibility.Visible :
				IsFlashPoolSupported(aggr, is32bit) ? Visibility.Visible : Visibility.Collapsed;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#region Methods
		private static bool IsFlashPoolSupported(Aggregate aggr, bool is32bit)
		{	
			// business logic here, short-cut for detailed flicking between visibility state
			if (aggr.Controller == null || aggr.Controller.StorageSystem.SupportsFlashPool())
			{
				// A 32-bit flag blocks flash pool even when the storage system supports it.
				if (!is32bit)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

	}
}
