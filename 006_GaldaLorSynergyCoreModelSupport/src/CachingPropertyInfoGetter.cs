/*
 * Resolves a property of an object's runtime type by name and caches the answer per type and name.
 * GetPropertyInfo takes the per-type map from GetPropsByNameMap and, on a miss, asks
 * GetPublicProperty and then GetInterfacePrivateProperty. DefaultInstance and each new instance
 * keep their own cache, which only grows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    
    public class CachingPropertyInfoGetter
    {

        /// <summary>
        /// Outer key is the runtime type and inner key the property name; a stored value may be
        /// null.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<string, PropertyInfo>> propsByNameByType;

        private static readonly CachingPropertyInfoGetter defaultInstance;

        static CachingPropertyInfoGetter()
        {
            defaultInstance = new CachingPropertyInfoGetter();
        }

        public CachingPropertyInfoGetter()
        {
            propsByNameByType = new Dictionary<Type, Dictionary<string, PropertyInfo>>();
        }

        public static CachingPropertyInfoGetter DefaultInstance
        {
            get
            {
                return defaultInstance;
            }
        }

        public PropertyInfo GetPropertyInfo(object target, string propertyName)
        {
            // Uses the runtime type, not the declared one, so a null target throws
            // NullReferenceException here.
            Type targetType = target.GetType();
            Dictionary<string, PropertyInfo> propsByName = GetPropsByNameMap(targetType);
            // A failed search stores null, so asking again for that name on that type returns null
            // without searching.
            if (!propsByName.ContainsKey(propertyName))
            {
                propsByName[propertyName] =
                    GetPublicProperty(targetType, propertyName) ??
                    GetInterfacePrivateProperty(targetType, propertyName);
            }
            return propsByName[propertyName];
        }

        private static PropertyInfo GetInterfacePrivateProperty(Type type, string propertyName)
        {
            // Covers properties that are implemented explicitly and so are not public on the
            // class: every interface the type implements is searched, and the interface's own
            // PropertyInfo is returned for the first one that declares the name.
            return
                (from propInfo in
                     type.FindInterfaces((x, y) => true, null).Select(
                         iface => GetPublicProperty(iface, propertyName))
                     where propInfo != null
                 select propInfo).FirstOrDefault();
        }

        private static PropertyInfo GetPublicProperty(Type type, string propertyName)
        {
            BindingFlags bindingFlags = BindingFlags.Instance 
                                      | BindingFlags.Public
                                      | BindingFlags.DeclaredOnly;
            // DeclaredOnly plus the climb to BaseType returns the most derived declaration first,
            // one class at a time.
            PropertyInfo publicProperty = type.GetProperty(propertyName, bindingFlags);
            return publicProperty ?? 
                (type.BaseType != null ?
                    GetPublicProperty(type.BaseType, propertyName) :
                    null);
        }

        private Dictionary<string, PropertyInfo> GetPropsByNameMap(Type senderType)
        {
            if (!propsByNameByType.ContainsKey(senderType))
            {
                var propsByName = new Dictionary<string, PropertyInfo>();
                propsByNameByType[senderType] = propsByName;
            }
            return propsByNameByType[senderType];
        }

    }

}
