/*
 * Backs the custom application information panel by reading and writing string entries in an
 * OptionDictionary. It also keeps the parent CustomApplicationViewModel's list of per-workload
 * parameter panels matched to the workload count. The name setters ask the parent to validate
 * first and store the value only when that check returns false. Every stored change is followed by
 * the parent's CheckIfValueChangedInDictionary. Changing NumberofWorkloads resizes the panel list
 * through ShowView, which the constructor also runs once.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;
using System.Collections.Generic;
using GaldaLor.Synergy.Common.Utility;

namespace GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.ViewModel
{
    /// <summary>
    /// This class corresponds to the Custom Application Information Panel.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class CustomApplicationInfoViewModel
    {               
        /// <summary>
        /// Also passed to each parameter panel that ShowView creates.
        /// </summary>
        private OptionDictionary applicationSpecificRequirements;
        private CustomApplicationViewModel customApplicationViewModel;
        private List<string> _protocols;

        /// <summary>
        /// Initializes a new instance of the CustomApplicationInfoViewModel class.
        /// </summary>
        public CustomApplicationInfoViewModel(OptionDictionary applicationSpecificRequirements, CustomApplicationViewModel customApplicationViewModel)
        {
            // Both fields must be set before ShowView, which reads NumberofWorkloads from the
            // dictionary and the panel list from the parent.
            this.applicationSpecificRequirements = applicationSpecificRequirements;
            this.customApplicationViewModel = customApplicationViewModel;
            ShowView();
        }
      
        public List<string> Protocols
        {
            get { return _protocols; }
            private set { _protocols = value; }
        }

        public string InstanceName
        {
            get
            {               
                if (applicationSpecificRequirements.ContainsKey(Resources.Properties.Resources.ApplicationNameKey))
                {
                    return applicationSpecificRequirements[Resources.Properties.Resources.ApplicationNameKey];
                }
                return string.Empty;
            }
            set
            {
                // The parent gets the proposed instance name together with the current
                // ApplicationName; a true result skips both the write and the change check.
                if (!customApplicationViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(value, ApplicationName))
                {
                    applicationSpecificRequirements[Resources.Properties.Resources.ApplicationNameKey] = value;
                    customApplicationViewModel.CheckIfValueChangedInDictionary();
                }
            }
        }

        public string ApplicationName
        {
            get
            {              
                // Falls back to the literal "Application" when the key is absent.
                return applicationSpecificRequirements.ContainsKey(Resources.Properties.Resources.ApplicationKey) 
                    ? applicationSpecificRequirements[Resources.Properties.Resources.ApplicationKey] : "Application";
            }
            set
            {
                // Same check as InstanceName, but it pairs the current instance name with the
                // proposed application name.
                if (!customApplicationViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(InstanceName, value))
                {
                    applicationSpecificRequirements[Resources.Properties.Resources.ApplicationKey] = value;
                    customApplicationViewModel.CheckIfValueChangedInDictionary();
                }
            }
        }

        public int NumberofWorkloads
        {
            get
            {               
                // Stored as text. An absent key means one workload, and a stored value that is not
                // a valid integer makes int.Parse throw FormatException.
                return applicationSpecificRequirements.ContainsKey("NumberofWorkloads") ? int.Parse(applicationSpecificRequirements["NumberofWorkloads"]) : 1;
            }
            set
            {
                applicationSpecificRequirements["NumberofWorkloads"] = value.ToString();
                customApplicationViewModel.CheckIfValueChangedInDictionary();
                // The value is written before ShowView because ShowView reads the count back
                // through this getter.
                ShowView();
            }
        }

        private void ShowView()
        {          
            // Compares the parent's current panel count with the requested count, then adds
            // panels, removes panels, or only refreshes the last heading.
            int workloadCount = customApplicationViewModel.CustomApplicationParametersViewModels.Count;
            if (NumberofWorkloads > workloadCount)
            {
                do
                {
                    // Pre-increment gives each new panel its 1-based position; for example, with 1
                    // existing panel and NumberofWorkloads 3, panels 2 and 3 are created and each
                    // gets its heading.
                    var customApplicationParametersViewModels = new CustomApplicationParametersViewModel(applicationSpecificRequirements, ++workloadCount, customApplicationViewModel);
                    customApplicationParametersViewModels.ShowHeading(workloadCount);
                    customApplicationViewModel.CustomApplicationParametersViewModels.Add(customApplicationParametersViewModels);
                }
                while (workloadCount < NumberofWorkloads);
            }
            else if (NumberofWorkloads < workloadCount && workloadCount > 0)
            {
                do
                {
                    // Removes the last panel and re-reads Count; for example, going from 3 panels
                    // to 1 removes panels 3 and 2. A requested count of 0 or below empties the
                    // list, and the workloadCount > 0 guard stops RemoveAt on an empty list.
                    customApplicationViewModel.CustomApplicationParametersViewModels.RemoveAt(workloadCount - 1);
                    workloadCount = customApplicationViewModel.CustomApplicationParametersViewModels.Count;
                }
                while (workloadCount > NumberofWorkloads && workloadCount > 0);
            }
            else if (workloadCount > 0)
            {
                // With equal counts the last panel only gets its heading refreshed; this branch
                // runs only when at least one panel exists.
                var customApplicationParametersViewModels = customApplicationViewModel.CustomApplicationParametersViewModels[workloadCount - 1];
                customApplicationParametersViewModels.ShowHeading(workloadCount);
            }
        }
    }
}
