/*
 * Settings passed into each JSON save and load. AutoTabulate's implementation excludes all
 * children, reports not top-level, and selects TabularJson.
 */
namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    public interface IJsonPopulationSettings
    {
        /// <summary>
        /// Allows implementors to suppress child serialization.
        /// </summary>
        /// <typeparam name=" T " />The object being serialized.
        /// <returns>If true, <typeparamref name=" T " /> shall be serialized.</returns>
        bool ShouldIncludeChildrenOfType<T>();

        bool IsTopLevelObject { get; }

        OutputMode TargetOutputMode { get; }
    }
}
