/*
 * Extension on any object that returns true when the shared caching property-info getter finds the
 * named property on target.
 */
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Validation
{
    public static class PropertyExistenceChecker
    {
        public static bool DefinesProperty(this object target, string propertyName)
        {
            return CachingPropertyInfoGetter.DefaultInstance.GetPropertyInfo(target, propertyName) != null;
        }
    }
}
