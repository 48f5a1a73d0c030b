/*
 * Abstract class whose ManagementLIF always reads null and ignores assignments.
 */
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.Model.Things
{
	public abstract class IHaveManagementLIFContract : IHaveManagementLIF
	{
		public LIF ManagementLIF { get { return null; } set { } }
	}
}
