using System;
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    /// <summary>
    /// The public string constants of a type (and its base types) with their descriptions.
    /// </summary>
    public class StringConstantCollection : Collection<StringConstant>
    {
        public static StringConstantCollection From(Type bucketType)
        {
            var collection = new StringConstantCollection();
            foreach (var pair in EnumeratesBucketOfStringConstants.GetMap(bucketType))
            {
                collection.Add(new StringConstant(pair.Key, pair.Value));
            }
            return collection;
        }
    }
}
