/*
 * Keeps one shared cache of editing controls keyed by requirement type identifier. Callers get the
 * single instance through GetInstance, register controls with AddRequirementView and look them up
 * later with GetRequirementView, which returns null for identifiers never added.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.Interfaces
{
    public class RequirementViewFactory
    {
        private static RequirementViewFactory instance;
        private Dictionary<string, UserControl> requirementViews = new Dictionary<string, UserControl>();

        private RequirementViewFactory() { }

        public static RequirementViewFactory GetInstance()
        {
            // The instance is created on the first call, and later calls return that same object.
            if (instance == null)
            {
                instance = new RequirementViewFactory();
            }
            return instance;
        }

        public UserControl GetRequirementView(string requirementTypeIdentifier)
        {
            UserControl requirementView = null;
            if (requirementViews.ContainsKey(requirementTypeIdentifier))
            {
                requirementView = requirementViews[requirementTypeIdentifier];
            }
            return requirementView;
        }

        public void AddRequirementView(string requirementTypeIdentifier, UserControl requirementView)
        {
            // Indexer assignment replaces any control already stored under this identifier instead
            // of throwing on a duplicate key.
            requirementViews[requirementTypeIdentifier] = requirementView;
        }
    }
}
