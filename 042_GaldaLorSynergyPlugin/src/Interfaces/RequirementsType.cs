/*
 * Abstract base for a kind of requirement: it gives its type identifier and builds a WPF editing
 * control for one requirement.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    public abstract class RequirementsType
    {
        public abstract string RequirementTypeIdentifier { get; }
        public abstract System.Windows.Controls.UserControl CreateRequirementEditingView(Requirement requirement);
    }

    /// <summary>
    /// Internal stub whose identifier and editing view are both null.
    /// </summary>
    abstract class RequirementsTypeContract : RequirementsType
    {
        public override string RequirementTypeIdentifier { get { return null; } }
        public override System.Windows.Controls.UserControl CreateRequirementEditingView(Requirement requirement)
        {
             return null;
        }
    }
}
