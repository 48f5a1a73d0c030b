using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
	/// <summary>
	/// Extends the modeled objects with the ability to determine which site they reside in.
	/// </summary>
	public static class ExtendsToProvideSite
	{
		/// <summary>
		/// Gets the site.  First, the site property is tried with IBelongToSite.  Otherwise the site
		/// of the object's Controller property is used, if it has one.
		/// </summary>
		/// <returns>Site.</returns>
		public static Site GetSite(this BelongsToScenario t)
		{
			// An explicit site on the object takes priority over any site found through its
			// controller.
			if (t is IBelongToSite)
			{
				return ((IBelongToSite)t).Site;
			}

			// Found by name through reflection, so any model type with a Controller property
			// works; a property whose value is not a Controller yields null.
			var pi = CachingPropertyInfoGetter.DefaultInstance.GetPropertyInfo(t, "Controller");			
			var controller = pi == null ? null : pi.GetValue(t, null) as Controller;
			if (controller != null)
			{
				return controller.Site;
			}

			return null;
		}
	}
}
