/*
 * Checks at build time, through PostSharp, that classes carrying this attribute mark every index
 * field NonSerialized. CompileTimeValidate runs for each targeted class and calls
 * PerformValidation, which walks the class's non-public instance fields, asks
 * IsLazyOrConcreteINotifiableCollection whether each one is an index, and writes a build message:
 * an error for an unmarked index, information for a marked one, and debug for anything else.
 */
using System;
using System.Linq;
using System.Reflection;
using PostSharp.Extensibility;
using PostSharp;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Class)]
    public class IndexesMustBeNonSerializedAttribute : MulticastAttribute, IValidableAnnotation
    {

        private static void PerformValidation(object target)
        {
            var declaringType = (Type) target;
            // Only instance fields that are not public are examined; public fields are never
            // checked.
            foreach (
                FieldInfo fieldInfo in 
                declaringType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
            {
                Message.Write(
                    MessageLocation.Of(fieldInfo), 
                    SeverityType.Debug, 
                    "IMBNS01", 
                    string.Format("Checking field {0}", fieldInfo.FieldType));
                if (IsLazyOrConcreteINotifiableCollection(fieldInfo.FieldType))
                {
                    // NonSerialized is kept as a field flag, and reflection reports it back as an
                    // attribute, which is what this test sees.
                    if (
                        !fieldInfo.
                            GetCustomAttributes(true).
                            Any(o => o is NonSerializedAttribute))
                    {
                        // An Error message fails the PostSharp build, e.g. for an unmarked private
                        // Lazy<INotifiableCollection<Order>> field.
                        Message.Write(
                            MessageLocation.Of(fieldInfo), 
                            SeverityType.Error, 
                            "IMBNS02", 
                            "Index field {1}.{0} is not marked [NonSerialized]", 
                            fieldInfo.Name, declaringType.Name);
                    }
                    else
                    {
                        Message.Write(
                            MessageLocation.Of(fieldInfo), 
                            SeverityType.Info, 
                            "IMBNS03", 
                            "Index field {1}.{0} is correctly marked [NonSerialized]", 
                            fieldInfo.Name, declaringType.Name);
                    }
                }
                else
                {
                    Message.Write(
                        MessageLocation.Of(fieldInfo), 
                        SeverityType.Debug, 
                        "IMBNS04", 
                        "field {1}.{0} is not an INotifyCollectionChanged<T> or Lazy<> of it"
                        , fieldInfo.Name, declaringType.Name);
                }
            }
        }

        private static bool IsLazyOrConcreteINotifiableCollection(Type type)
        {
            // Unwraps Lazy<> any number of times and then matches only the INotifiableCollection<>
            // interface itself; a field typed as an implementing class is not treated as an index.
            if (type.IsGenericType)
            {
                if (type.GetGenericTypeDefinition() == typeof (Lazy<>))
                {
                    return IsLazyOrConcreteINotifiableCollection(type.GetGenericArguments().Single());
                }
                if (type.GetGenericTypeDefinition() == typeof (INotifiableCollection<>))
                {
                    return true;
                }
            }
            return false;
        }

        #region IValidableAnnotation Members

        bool IValidableAnnotation.CompileTimeValidate(object target)
        {
            Message.Write(MessageLocation.Of(target), SeverityType.Info, "IMBNS00", 
                          string.Format("Validating {0}", target));
            PerformValidation(target);
            // Returning true keeps the annotation on every target; problems surface only through
            // the messages written above.
            return true;
        }

        #endregion

    }

}
