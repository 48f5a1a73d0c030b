/*
 * Defines a requirement type that identifies itself by a string and builds its own editing
 * control.
 */
using GaldaLor.Synergy.Model.Things;
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.Interfaces
{
    public interface IRequirementsType
    {
        string RequirementTypeIdentifier { get; }

        UserControl CreateRequirementEditingView(Requirement requirement, ICheckRequirementName checkRequirementName);
    }
}
