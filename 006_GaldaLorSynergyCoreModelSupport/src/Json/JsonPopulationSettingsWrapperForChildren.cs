/*
 * Settings passed to children when they are saved into arrays; it forwards child inclusion and
 * output mode to the wrapped settings.
 */
namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    /// <summary>
    /// This wrapper shares all attributes with its original settings.  The only difference is
    /// that this object returns false for IsTopLevelObject regardless of the source settings.
    /// We want to instantiate a wrapper around our original settings that always returns false
    /// so that nested children (if so options) are emitted.
    /// </summary>
    public class JsonPopulationSettingsWrapperForChildren: IJsonPopulationSettings
    {
        private readonly IJsonPopulationSettings originalSettings;

        public JsonPopulationSettingsWrapperForChildren(IJsonPopulationSettings originalSettings)
        {
            // A null original is replaced by PopulationSettings.Null, so forwarded calls never
            // meet null and, in that case, include all children and target AnyMode.
            this.originalSettings = originalSettings ?? AutoJson.PopulationSettings.Null;
        }

        public bool IsTopLevelObject {
            get { return false; }
        }

        public bool ShouldIncludeChildrenOfType<T>()
        {
            return originalSettings.ShouldIncludeChildrenOfType<T>();
        }

        public OutputMode TargetOutputMode
        {
            get { return originalSettings.TargetOutputMode; }
        }
    }
}
