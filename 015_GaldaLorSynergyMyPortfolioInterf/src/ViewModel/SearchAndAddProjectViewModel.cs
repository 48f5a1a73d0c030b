#region Using Directives

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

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
	}
}
