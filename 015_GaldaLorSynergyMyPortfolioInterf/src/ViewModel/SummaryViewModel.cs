#region Using Directives

using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Reports.ViewModel;

#endregion

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
	/// <summary>
	/// Show summary data
	/// </summary>
	public class SummaryViewModel
	{
		#region Constructor(s)

		/// <summary>
		/// All three child view models are built once here from the same scenario inputs and cannot
		/// be replaced afterwards, since their setters are private.
		/// </summary>
		public SummaryViewModel(ScenarioModel scenarioModel, Project project, ScenarioMetadata scenario)
		{
			this.ScenarioSummaryViewModel = new ScenarioSummaryViewModel(scenarioModel);

			this.EnvironmentalSummaryViewModel = new EnvironmentalSummaryViewModel(scenarioModel, project, scenario);

			this.ReportsViewModel = new ReportsViewModel(scenarioModel, project, scenario);
		}
		#endregion Constructor(s)

		#region Public Properties

		/// <summary>
		/// Gets or sets the scenario summary view model.
		/// </summary>
		/// <value>
		/// The scenario summary view model.
		/// </value>
		public ScenarioSummaryViewModel ScenarioSummaryViewModel { get; private set; }

		/// <summary>
		/// Gets or sets the environmental summary view model.
		/// </summary>
		/// <value>
		/// The environmental summary view model.
		/// </value>
		public EnvironmentalSummaryViewModel EnvironmentalSummaryViewModel { get; private set; }


		/// <summary>
		/// Gets or sets the reports view model.
		/// </summary>
		/// <value>
		/// The reports view model.
		/// </value>
		public ReportsViewModel ReportsViewModel { get; private set; }

		#endregion Public Properties
	}
}
