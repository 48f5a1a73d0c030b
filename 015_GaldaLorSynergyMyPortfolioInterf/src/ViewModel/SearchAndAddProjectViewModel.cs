#region Using Directives

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows.Data;

#endregion

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
	/// <summary>
	/// The aspect supplies change notification, so any property added here should notify without
	/// hand-written raise calls.
	/// </summary>
	[AutoNotifyPropertyChanged]
	public class SearchAndAddProjectViewModel
	{
		private readonly ProjectsListViewModel projectsListViewModel;
		private string searchText;

		public SearchAndAddProjectViewModel(ProjectsListViewModel projectsListViewModel)
		{
			this.projectsListViewModel = projectsListViewModel;
		}

		/// <summary>
		/// The text typed above the project list; the list shows only the projects it matches.
		/// </summary>
		public string SearchText
		{
			get { return searchText; }
			set
			{
				searchText = value;
				CollectionViewSource.GetDefaultView(projectsListViewModel.Projects).Filter = project => Matches((ProjectViewModel)project, value);
			}
		}

		/// <summary>
		/// True when the text is empty or the project's name or business name holds it, ignoring
		/// case.
		/// </summary>
		private static bool Matches(ProjectViewModel project, string text)
		{
			return string.IsNullOrEmpty(text)
				|| (project.Name ?? string.Empty).IndexOf(text, System.StringComparison.CurrentCultureIgnoreCase) >= 0
				|| (project.BusinessName ?? string.Empty).IndexOf(text, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
		}
	}
}
