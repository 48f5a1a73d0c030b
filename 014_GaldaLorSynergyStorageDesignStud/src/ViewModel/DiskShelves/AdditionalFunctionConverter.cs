/*
 * Calls a method named by the converter parameter on the bound object through reflection, so XAML
 * can bind to the result of a parameterless method. A leading exclamation mark negates the boolean
 * result.
 */
using System;
using System.Reflection;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public class AdditionalFunctionConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			string paraStr = parameter as string;

			if (parameter != null && value != null)
			{	
				// Find type first
				Type targetItemType = value.GetType();
				bool negative = false;

				// Judge whether we need to add '!' ahead
				if (paraStr.StartsWith("!"))
				{
					negative = true;
					paraStr = paraStr.Substring(1);
				}

					// GetMethod finds a public method by name, and it is invoked with no
					// arguments. With "!" the method must return bool: "!M" calls M and returns
					// the opposite value.
					MethodInfo methodInfo = targetItemType.GetMethod(paraStr);
					var ret = methodInfo.Invoke(value, new object[]{});
					return negative ? !((bool)ret) : ret;
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
