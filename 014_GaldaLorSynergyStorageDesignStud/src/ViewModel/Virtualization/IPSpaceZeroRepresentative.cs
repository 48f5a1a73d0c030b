/*
 * Represents a controller's default IP space as an object that can be bound in the UI. It exposes
 * the controller's virtual filers that have no IPSpace assigned. The converter turns it into a
 * collection of those filers with one extra entry appended at the end, by default a
 * VFilerZeroRepresentative for the same controller.
 */
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using System;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
	public class IPSpaceZeroRepresentative
	{
		public IPSpaceZeroRepresentative(Controller controller)
		{
			// A filtered collection over controller.VirtualFilers that keeps only the filers whose
			// IPSpace is null.
			VirtualFilers = controller.VirtualFilers.DeriveIndex(v=>v.IPSpace==null, this);
			Controller = controller;
		}

		public INotifiableCollection<VirtualFiler> VirtualFilers { get; private set; }

		public Controller Controller { get; private set; }

		public static string Name
		{
			// The same fixed label is returned for every instance.
			get { return "default-ipspace"; }
		}
	}

	public class IPSpaceZeroRepresentativeConverter : IValueConverter
	{
		#region IValueConverter Members

		object IValueConverter.Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			var ipSpaceZeroRepresentative = value as IPSpaceZeroRepresentative;
			// Any other input, including null, converts to null.
			if (ipSpaceZeroRepresentative == null)
				return null;
			return new AppendedCollection<object>(ipSpaceZeroRepresentative.VirtualFilers, GetExtraObject(ipSpaceZeroRepresentative.Controller));
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// The conversion is one-way, so any binding that writes back through it throws.
			throw new NotSupportedException();
		}

		#endregion

		/// <summary>
		/// Subclasses can override this to append a different trailing entry after the filers.
		/// </summary>
		protected virtual object GetExtraObject(Controller controller)
		{
			return new VFilerZeroRepresentative(controller);
		}
	}
}
