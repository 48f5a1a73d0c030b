using System.Collections.Generic;

namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    /// <summary>
    /// A JSON array; ToString gives its JSON text.
    /// </summary>
    public class JsonArray : List<object>
    {
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }
}
