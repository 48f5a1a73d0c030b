using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Translation
{
	public static class ExtendsPortableModel
	{
		/// <summary>
		/// Translates the current instance to an instance of ScenarioModel
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public static ScenarioModel TranslateToScenarioModel(this PortableModel source)
		{
			// Each call builds a fresh translator, so no state carries over between translations
			// of different sources.
			return new TranslatesPortableModelToScenarioModel(source).GetResult();
		}

		/// <summary>
		/// Translates the current instance to an instance of ScenarioModel, writing the translated output
		/// to the provided model
		/// </summary>
		/// <param name="source"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		public static ScenarioModel TranslateToScenarioModel(this PortableModel source, ScenarioModel model)
		{
			// The translated output goes into the supplied model rather than a new one; the same
			// instance is returned.
			return new TranslatesPortableModelToScenarioModel(source).GetResult(model);
		}
	}
}
