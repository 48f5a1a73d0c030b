using System;
using System.Windows.Data;
using System.Globalization;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
	/// <summary>
	/// Provides implementation for <see cref="IValueConverter"/> for converting a <see cref="VServer"/> object into a collection of <see cref="ExportPolicy"/>.
	/// </summary>
	public class ExportPolicyCollectionConverter : IValueConverter
	{
		/// <summary>
		/// Convert a <see cref="VServer"/> into a collection of <see cref="ExportPolicy"/>.
		/// </summary>
		/// <returns>collection of <see cref="ExportPolicy"/></returns>
		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Anything that is not a VServer, including null, yields null rather than an empty
			// collection.
			var loweringVserver = value as VServer;
			// The extra object is placed after the VServer's own policies, so the default policy
			// always shows up last in the list.
			return loweringVserver == null ?
				null : new AppendedCollection<object>(loweringVserver.ExportPolicies, GetExtraObject(loweringVserver));
		}

		/// <summary>
		/// One-way binding only; a two-way binding would throw here.
		/// </summary>
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Create an extra object to append to end of the collection of <see cref="ExportPolicy"/>, the extra object can be <code>null</code>
		/// </summary>
		/// <param name="vserver">the <see cref="VServer"/> the collection of <see cref="ExportPolicy"/> belongs to</param>
		/// <returns>an extra object or <code>null</code> to append to the collection. Default implementation returns a <see cref="DefaultExportPolicyRepresentative"/></returns>
		protected virtual object GetExtraObject(VServer vserver)
		{
			// Subclasses may return null, to append nothing, or some other placeholder instead.
			return new DefaultExportPolicyRepresentative(vserver);
		}
	}
}
