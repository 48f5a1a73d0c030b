#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using GaldaLor.Synergy.Core.Interfaces;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Aspects.Dependencies;
using PostSharp.Extensibility;
using PostSharp.Reflection;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// This attribute can be placed on a class to mark it to automatically implement property changed
    /// for all public writable properties declared on it. Properties marked with
    /// SuppressAutoNotificationAttribute are left alone.
    /// </summary>
    /// <remarks>
    /// This aspect will never trigger a notification unless the new value differs from the previously-set
    /// value (as defined by Object.Equals). Properties named by an AlsoNotifyForDerivedPropertiesAttribute
    /// on the changed property are notified as well.
    /// </remarks>
    /// <remarks>
    /// When a property is changed the AutoNotifyPropertyChangedAttribute calls the OnPropertyChanged
    /// or OnExtendedPropertyChanged methods already present on the type if there are any, otherwise
    /// the versions introduced by this aspect.
    /// </remarks>
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Class, Inheritance = MulticastInheritance.Strict)]
    [IntroduceInterface(typeof(INotifyPropertyChanged), OverrideAction = InterfaceOverrideAction.Ignore)]
    [IntroduceInterface(typeof(IHaveOnPropertyChangedMethod), OverrideAction = InterfaceOverrideAction.Ignore)]
    [IntroduceInterface(typeof(IHaveOnExtendedPropertyChangedMethod), OverrideAction = InterfaceOverrideAction.Ignore)]
    [ProvideAspectRole(StandardRoles.DataBinding)]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Property, AllowMultiple = true)]
    public class AutoNotifyPropertyChangedAttribute : InstanceLevelAspect, INotifyPropertyChanged, IHaveOnPropertyChangedMethod, IHaveOnExtendedPropertyChangedMethod
    {

        // Options set by users of the attribute.
        public bool IncludeNonPublicProperties { get; set; }
        public bool NotifyBeforeApplied { get; set; }
        public bool OnExceptionContinue { get; set; }
        public bool SilentOnUnknownPropertyNames { get; set; }
        public bool CreateBaseMethods { get; set; }
        public bool Hierarchical { get; set; }
        public bool PublicByDefault { get; set; }

        // Collection for processing AlsoNotifyForDerivedPropertiesAttribute.
        // Maintained by this class across all instances and subclasses, so we only
        //    need to process their reflection attributes once.
        static readonly Dictionary<PropertyInfo, IEnumerable<string>> allAffectedPropertyNames = new Dictionary<PropertyInfo, IEnumerable<string>>();
        
        /// <summary>
        /// Left null when the target type has no OnPropertyChanged to import, in which case
        /// OnSetValue falls back to the introduced method.
        /// </summary>
        [ImportMember("OnPropertyChanged", IsRequired=false)]
        public Action<string> BaseOnPropertyChanged;			// sometimes inherited from Event Notification Attribute

        /// <summary>
        /// Marked NonSerialized, unlike BaseOnPropertyChanged, so after deserialization this may be
        /// null and the introduced method is used instead.
        /// </summary>
        [NonSerialized]
        [ImportMember("OnExtendedPropertyChanged", IsRequired = false)]
        public Action<string, object, string> BaseOnExtendedPropertyChanged; // sometimes inherited from Event Notification Attribute

        /// <summary>
        /// This is the actual event being implemented
        /// </summary>
        [field: NonSerialized]
        [IntroduceMember(OverrideAction = MemberOverrideAction.Ignore)]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise the property change event.
        /// This method is virtual so that it can be overridden if placed with an Event Notification Attribute
        /// </summary>
        [IntroduceMember(Visibility = Visibility.Family, IsVirtual = true, OverrideAction = MemberOverrideAction.Ignore)]
        public void OnPropertyChanged(string propertyName)
        {
            // The handler count is checked before raising because an event with no subscribers is
            // null; the sender is the target object, not the aspect.
            if (PropertyChanged != null)
                PropertyChanged(this.Instance, new PropertyChangedEventArgs(propertyName));
        }

        [IntroduceMember(Visibility = Visibility.Family, IsVirtual = true, OverrideAction = MemberOverrideAction.Ignore)]
        public void OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            // Passing a null description keeps this overload equivalent to the three-argument one.
            OnExtendedPropertyChanged(propertyName, originalValue, null);
        }

        [IntroduceMember(Visibility = Visibility.Family, IsVirtual = true, OverrideAction = MemberOverrideAction.Ignore)]
        public void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            // Subscribers see ordinary PropertyChangedEventArgs unless they cast, and the
            // extension methods in ExtendsPropertyChangedEventArgs do that cast for them.
            if (PropertyChanged != null)
                PropertyChanged(Instance, new ExtendedPropertyChangedEventArgs(propertyName, originalValue, alternativeDescription));
        }

        /// <summary>
        /// This method intercepts all property sets via PostSharp.
        /// </summary>
        [MethodPointcut("SelectProperties")]
        [OnLocationSetValueAdvice]
        public void OnSetValue(LocationInterceptionArgs args)
        {
            // The old value is read before the set so it can be reported as the original value of
            // the changed property.
            var currentValue = args.GetCurrentValue();
            // Object.Equals treats two nulls as equal, so setting null over null raises nothing;
            // equal but distinct values are also skipped.
            if (Equals(args.Value, currentValue)) return;

            var property = args.Location.PropertyInfo;
            // The names are materialized before the set so the list is fixed before any handler
            // runs.
            List<string> allAffected = GetAllAffectedPropertyNames(property).ToList();
            // Notifications go out only after the new value is stored, so handlers reading the
            // property see the new value.
            args.ProceedSetValue();

            // A method already on the type wins over the introduced one.
            var baseOnPropertyChanged = this.BaseOnPropertyChanged ?? OnPropertyChanged;
            var baseOnExtendedPropertyChanged = this.BaseOnExtendedPropertyChanged ?? OnExtendedPropertyChanged;
            foreach (var affectedPropertyName in allAffected)
            {
                // The extended path always wins when available; since the introduced method is
                // never null, the plain path runs only in unusual weaving setups.
                if (baseOnExtendedPropertyChanged != null)
                    if (affectedPropertyName == property.Name)
                        baseOnExtendedPropertyChanged(affectedPropertyName, currentValue, null);
                    else
                        baseOnExtendedPropertyChanged(affectedPropertyName, ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty, null);
                else
                    baseOnPropertyChanged(affectedPropertyName);
            }
        }


        /// <summary>
        /// The cache is a plain Dictionary shared across all instances and types, so access to it
        /// is serialized with a lock on the dictionary.
        /// </summary>
        static IEnumerable<string> GetAllAffectedPropertyNames(PropertyInfo propertyInfo)
        {
            lock (allAffectedPropertyNames)
            {
                if (!allAffectedPropertyNames.ContainsKey(propertyInfo))
                    allAffectedPropertyNames[propertyInfo] = GetAllAffectedPropertyNamesFromScratch(propertyInfo);
                return allAffectedPropertyNames[propertyInfo];
            }
        }

        /// <summary>
        /// The changed property always comes first, so for Price with AlsoNotify("Total", "Tax")
        /// the order is Price, Total, Tax.
        /// </summary>
        static IEnumerable<string> GetAllAffectedPropertyNamesFromScratch(PropertyInfo propertyInfo)
        {
            string me = propertyInfo.Name;
            IEnumerable<string> fromSpecifiedDerivedProperties = GetPropertyNamesFromAlsoNotifyForAttributes(propertyInfo);

            return (new [] { me })
                .Concat(fromSpecifiedDerivedProperties);
        }

        /// <summary>
        /// Inherited attributes are included, and several attributes on one property are flattened
        /// together, so duplicate names are announced twice.
        /// </summary>
        static IEnumerable<string> GetPropertyNamesFromAlsoNotifyForAttributes(PropertyInfo propertyInfo)
        {
            return propertyInfo
                .GetCustomAttributes(typeof(AlsoNotifyForDerivedPropertiesAttribute), true)
                .Cast<AlsoNotifyForDerivedPropertiesAttribute>()
                .SelectMany(a => a.DerivedAttributeNames);
        }

        IEnumerable<PropertyInfo> SelectProperties(Type type)
        {
            // DeclaredOnly limits interception to properties declared on this type; Strict
            // inheritance lets subclasses get their own declared properties woven.
            const BindingFlags propertyBindingFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            return type.GetProperties(propertyBindingFlags)
                .Where(IsValidTargetProperty);
        }

        private static bool IsValidTargetProperty(PropertyInfo property)
        {
            // Read-only properties have no setter to intercept; suppressed ones are skipped even
            // when the attribute is inherited.
            return property.CanWrite && !property.IsDefined(typeof(SuppressAutoNotificationAttribute), true);
        }
    }
}
