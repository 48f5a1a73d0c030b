using System.Reflection;
using System.Windows.Data;
using System;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
   public static class ExtendsBindingExpression
    {

       /// <summary>
       /// These non-public BindingExpression members are read by reflection and resolved once; if
       /// the name is not found the field is null and every accessor throws.
       /// </summary>
       private static readonly PropertyInfo SourceItemProperty = GetBindingExpressionPropertyInfo("SourceItem");

       private static readonly PropertyInfo SourcePropertyNameProperty = GetBindingExpressionPropertyInfo("SourcePropertyName");

        [Obsolete("Use GetFinalBindingSource")]
       public static object GetSourceItem(this BindingExpression bindingExpression)
       {
           return SourceItemProperty.GetValue(bindingExpression, null);
       }

        [Obsolete("Use GetFinalBindingSource")]
       public static string GetSourcePropertyName(this BindingExpression bindingExpression)
       {
           var propertyValue = SourcePropertyNameProperty.GetValue(bindingExpression, null);
           return ((string)propertyValue);
       }

       /// <summary>
       /// Given a binding, determine what object we're going to be displaying the value of.
       /// </summary>
       public static object GetFinalBindingSource(this BindingExpression bindingExpression, out string propertyName)
       {
           // The property name is read before the source item, and both come from the same
           // expression.
           propertyName = ((string)SourcePropertyNameProperty.GetValue(bindingExpression, null));
           return SourceItemProperty.GetValue(bindingExpression, null);
       }


       #region -- helper methods to access internals

       /// <summary>
       /// Get the <see cref="PropertyInfo"/> from <see cref="BindingExpression"/>
       /// that corresponds to the <paramref name="propertyName"/> via reflection.
       /// </summary>
       /// <param name="propertyName">Name of the property.</param>
       private static PropertyInfo GetBindingExpressionPropertyInfo(string propertyName)
       {
           return typeof(BindingExpression).GetProperty(propertyName,
                  BindingFlags.Instance | BindingFlags.NonPublic);
       }

       #endregion 
    }
}
