/*
 * Provides the base for converters between a model type and a JSON type; subclasses supply both
 * conversion directions.
 */
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Things.Properties;

namespace GaldaLor.Synergy.Model.Things.Json
{
    public abstract class PopulatorBase<TModel, TJson> : IJsonFieldConverter<TModel, TJson>
    {
			
        public virtual OutputMode FieldTargetMode { get; set; }

        public abstract TJson ConvertFieldForJson(TModel value, IJsonPopulationSettings settings);

        public abstract TModel ConvertJsonForField(TJson value, IJsonPopulationSettings settings);

        /// <summary>
        /// Writes the "_comment" key into the given object and replaces any earlier value under
        /// that key.
        /// </summary>
        protected static void MarkForReferenceOnly(JsonObject ob)
        {
            ob["_comment"] = Resources.ForReferenceOnly;
        }
    }
}
