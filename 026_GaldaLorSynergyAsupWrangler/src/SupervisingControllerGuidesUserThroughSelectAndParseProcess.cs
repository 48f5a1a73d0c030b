/*
 * Settings holder with two flags and an import-method view model, all freely settable.
 */
namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class SupervisingControllerGuidesUserThroughSelectAndParseProcess
	{
		public bool ControlIsEmbedded { get; set; }
		public bool RepositoryIsAvailable { get; set; }
		public IAskUsersWhichImportMethodToUse ImportMethodViewModel { get; set; }
	}
}
