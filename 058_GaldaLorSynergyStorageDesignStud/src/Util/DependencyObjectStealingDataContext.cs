/*
 * Abstract Freezable base whose CreateInstanceCore throws NotSupportedException, so Freezable
 * cloning cannot create instances.
 */
using System;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
	public abstract class DependencyObjectStealingDataContext : Freezable
	{
		protected override System.Windows.Freezable CreateInstanceCore()
		{
			throw new NotSupportedException();
		}

		protected DependencyObjectStealingDataContext()
		{
		}
	}
}
