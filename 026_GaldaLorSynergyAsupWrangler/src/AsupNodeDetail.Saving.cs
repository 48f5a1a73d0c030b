using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public partial class AsupNodeDetail
	{
		/// <summary>
		/// Writes the mapped fields back under their repository names.
		/// </summary>
		public void SaveStateToJsonObject ( JsonObject json, IJsonPopulationSettings settings )
		{
			AutoJson.SaveStateToJsonObject(this, json, settings);
		}
	}
}
