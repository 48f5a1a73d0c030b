namespace GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.RequirementTypes
{
	using System.ComponentModel.Composition;
	using System.Windows.Controls;

	using GaldaLor.Synergy.Model.Things;
	using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
	using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;
	using GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.View;
	using GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.ViewModel;

	/// <summary>
	/// The virtual desktop requirement type class.
	/// </summary>
	[Export("Virtual Desktop", typeof(IRequirementsType))]
	[Export(typeof(IRequirementsType))]
	public class VirtualDesktopRequirementType : IRequirementsType
	{
		/// <summary>
		/// Gets or sets the virtual desktop view.
		/// </summary>
		public VirtualDesktopView VirtualDesktopView { get; set; }

		/// <summary>
		/// Gets the requirement type identifier.
		/// </summary>
		public string RequirementTypeIdentifier
		{
			// The identifier comes from the resource file, so it stays separate from the "Virtual
			// Desktop" export name above.
			get { return Resources.VirtualDesktopRequirementsTypeIdentifier; }
		}

		/// <summary>
		/// The create requirement editing view.
		/// </summary>
		/// <param name="requirement">
		/// The requirement.
		/// </param>
		/// <param name="checkRequirementName">
		/// The check requirement name.
		/// </param>
		/// <returns>
		/// The user control.
		/// </returns>
		public UserControl CreateRequirementEditingView(Requirement requirement, ICheckRequirementName checkRequirementName)
		{
			// Each call builds a new view and view model, so every editor opened for a requirement
			// gets its own instance and no state is shared between editors.
			VirtualDesktopView virtualDesktopView = new VirtualDesktopView();
			// The view model is given the requirement and the name checker; the view knows neither
			// and reaches them only through its data context.
			VirtualDesktopViewModel virtualDesktopViewModel = new VirtualDesktopViewModel(requirement, checkRequirementName);
			// Setting the data context after construction is what binds the view to this
			// requirement.
			virtualDesktopView.DataContext = virtualDesktopViewModel;
			return virtualDesktopView;
		}
	}
}
