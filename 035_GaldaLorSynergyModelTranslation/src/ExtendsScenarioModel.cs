using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Model.Translation
{
	public static class ExtendsScenarioModel
	{
		/// <summary>
		/// Translates the current instance to an instance of PortableModel
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public static PortableModel TranslateToPortableModel(this ScenarioModel source)
		{
			// A new translator per call; there is no overload that writes into an existing
			// portable model.
			return new TranslatesScenarioModelToPortableModel(source).GetResult();
		}
	}
}
