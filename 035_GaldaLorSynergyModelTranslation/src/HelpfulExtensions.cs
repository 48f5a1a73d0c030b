using GaldaLor.Synergy.Model.Things;
using System;

namespace GaldaLor.Synergy.Model.Translation
{
	public static class HelpfulExtensions
	{
		/// <summary>
		/// Performs the passed action only if the supplied <see cref="Drive"/> is actually a <see cref="PhysicalDrive"/>
		/// </summary>
		public static void PerformIfPhysical(this Drive d, Action<PhysicalDrive> action)
		{
			// The type arguments are inferred from the action, so only a PhysicalDrive is passed
			// to it.
			d.PerformIfTypeMatches(action);
		}


		/// <summary>
		/// Performs the passed action only if the supplied <typeparamref name="TBase"/> is actually a <typeparamref name="T"/>
		/// </summary>
		public static void PerformIfTypeMatches<TBase, T>(this TBase d, Action<T> action)
			where T : TBase
		{
			// A null d fails the type test, so the action is skipped rather than invoked with
			// null.
			if (d is T)
				action.Invoke((T)d);
		}


		/// <summary>
		/// Gets the value from a getter, for the specified thing as a physical drive
		/// </summary>
		public static T GetIfPhysical<T>(this Drive d, Func<PhysicalDrive, T> getter, T defaultValue)
		{
			// Any other drive type, or a null drive, yields defaultValue without calling the
			// getter.
			if (d is PhysicalDrive)
				return getter((PhysicalDrive)d);
			return defaultValue;
		}
	}
}
