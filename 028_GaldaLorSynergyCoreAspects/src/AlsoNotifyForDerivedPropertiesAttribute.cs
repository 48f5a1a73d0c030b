#region Using Directives
using System;
using System.Collections.Generic;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// This attribute can be placed on a property to indicate that changes to it
    /// may alter how a set of derived properties behaves. In order to ensure that
    /// these properties are updated properly, place an AlsoNotifyForDerivedPropertiesAttribute
    /// on the property with a list of derived property names given to the constructor.
    /// </summary>
    public class AlsoNotifyForDerivedPropertiesAttribute : Attribute
    {
        /// <summary>
        /// Each name is announced after the marked property itself, in the order given; an empty
        /// list adds nothing. Names are not checked against real properties.
        /// </summary>
        public AlsoNotifyForDerivedPropertiesAttribute(params string[] derivedAttributeNames)
        {
            DerivedAttributeNames = derivedAttributeNames;
        }

        public IEnumerable<string> DerivedAttributeNames { get; private set; }
    }
}
