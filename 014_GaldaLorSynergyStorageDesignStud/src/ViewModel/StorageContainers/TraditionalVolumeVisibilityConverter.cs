using System;
using System.Linq;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
	/// <summary>
	/// Provides converter for determining the visibility of traditional volume related UI elements.
	/// </summary>
	public class TraditionalVolumeVisibilityConverter : IMultiValueConverter
	{
		/// <summary>
		/// Convert to corresponding visibility.
		/// <b>this method contains business logic of determining traditional volume visibility and is tightly coupled with Aggregate model object.</b>
		/// </summary>
		/// <param name="values"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// Only a null or non-Aggregate value hides the element here; a missing controller is
			// dealt with in IsTradVolSupported.
			var aggr = values[0] as Aggregate;
			if (aggr == null) return Visibility.Hidden;

			var is64Bit = (bool)values[1];
			var current = (bool)values[2];

			// Unlike the flash pool converter, an unsupported aggregate is Hidden rather than
			// Collapsed.
			return current ? Visibility.Visible :
				IsTradVolSupported(aggr, is64Bit) ? Visibility.Visible : Visibility.Hidden;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#region Methods
		private static bool IsTradVolSupported(Aggregate aggr, bool is64Bit)
		{
			// business logic here, short-cut for detailed flicking between visibility state
			if (aggr.Controller == null || !aggr.Controller.StorageSystem.IsCMode)
			{
				// Volumes.Count <= 0 means the option is offered only on an empty aggregate; once
				// a volume exists it disappears unless it is already current.
				if (!is64Bit && aggr.Volumes.Count <= 0)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

	}
}
