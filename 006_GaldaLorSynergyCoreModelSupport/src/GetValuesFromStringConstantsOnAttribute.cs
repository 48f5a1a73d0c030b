/*
 * Tags a property with the type whose public string constants list its allowed values; the
 * attribute only stores that type, unchecked, and may appear once per property.
 */
using System;

namespace GaldaLor.Synergy.Core.ModelSupport {

    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class GetValuesFromStringConstantsOnAttribute : Attribute {

        private readonly Type bucketOfStringConstants;

        public GetValuesFromStringConstantsOnAttribute(Type bucketOfStringConstants) {
            this.bucketOfStringConstants = bucketOfStringConstants;
        }

        public Type BucketOfStringConstants {
            get { return bucketOfStringConstants; }
        }

    }

}
