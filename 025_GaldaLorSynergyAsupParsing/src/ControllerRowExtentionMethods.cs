/*
 * Records onboard ports on a ControllerRow as channel-to-type pairs inside its comma-delimited
 * configuration string.
 */
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Model.Portability.PortableModel;

namespace GaldaLor.Synergy.Asup.Parsing
{
	public static class ControllerRowExtentionMethods
	{
		private static void InitializeOnboardPortConfigurationIfNecessary(this ControllerRow controllerRow)
		{
			if (controllerRow.IsCommaDelimitedOnboardPortConfigurationNull())
			{
				controllerRow.CommaDelimitedOnboardPortConfiguration = string.Empty;
			}
		}


		/// <summary>
		/// A null configuration is first made an empty string. The pair is added and the string
		/// rewritten only for a channel not yet present, so the first type recorded for a channel
		/// is kept.
		/// </summary>
		public static void AddOnBoardPortsInformation(this ControllerRow controllerRow, string channel, string type)
		{
			controllerRow.InitializeOnboardPortConfigurationIfNecessary();

			var onBoardPortsDictionary = new CommaDelimitedDictionary(controllerRow.CommaDelimitedOnboardPortConfiguration);

			if (!onBoardPortsDictionary.ContainsKey(channel))
			{
				onBoardPortsDictionary[channel] = type;

				controllerRow.CommaDelimitedOnboardPortConfiguration = onBoardPortsDictionary + "";
			}
		}
	}
}
