using System;
using System.Reflection;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

// ReSharper disable CheckNamespace
namespace GaldaLor.Synergy.Model.Things
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Definition of the minimal behavior for all of the types that
    /// belong to the architectural model.
    /// </summary>
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class BelongsToScenario : BelongsToModel
    {
        /// <summary>
        /// Returns the value of a public Name property when the concrete type has one and it is
        /// non-empty, otherwise the type-plus-identifier fallback.
        /// </summary>
        public override string ToString()
        {
            var name = GetName();

            if ( !String.IsNullOrEmpty( name ) )
            {
                return name;
            }

            return DefaultName;
        }

        public string DefaultName
        {
            get
            {
                // Uses the first eight characters of the identifier's string form, so two objects
                // of one type whose identifiers share that prefix get the same default name.
                return String.Format( "{0}-{1}", GetType().Name.ToLower(), Identifier.ToString().Substring( 0, 8 ) );
            }
        }

        // ReSharper disable UnusedMethodReturnValue.Local

        internal string GetName()
        {
            // Looked up by reflection on the runtime type, so subclasses without a Name property
            // fall back to DefaultName.
            PropertyInfo findIt = GetType().GetProperty( "Name" );

            if ( findIt == null )
            {
                return null;
            }

            // Assumes any Name property is a readable string; a non-string Name would make this
            // cast throw.
            var value = (string)findIt.GetValue( this, null );

            return value;
        }

        // ReSharper restore UnusedMethodReturnValue.Local
    }
}
