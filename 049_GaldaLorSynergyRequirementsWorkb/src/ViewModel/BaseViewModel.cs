/*
 * Checks a proposed application instance name and detects edits to a requirement's
 * application-specific entries. Both methods report through the shared ICheckRequirementName
 * object: the name check writes its name fields, and the change check sets its AskforSave flag.
 * The change check compares against orignalDictionary, which the constructor fills from the
 * requirement.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.Common.ViewModel
{
    public class BaseViewModel
    {
        private readonly ICheckRequirementName checkRequirementName;
        private readonly Requirement requirement;
        private OptionDictionary orignalDictionary = new OptionDictionary();

        public BaseViewModel(Requirement requirement, ICheckRequirementName checkRequirementName)
        {
            this.requirement = requirement;
            this.checkRequirementName = checkRequirementName;
            orignalDictionary.Inhale(requirement.ApplicationSpecificRequirements);
        }

        /// <summary>
        /// Returns true when the name is rejected: a message box is shown and nothing is assigned.
        /// Returns false only after all three checks pass and the fields are assigned.
        /// </summary>
        public bool CheckIfApplicationNameExistsOrIsEmptyAndAssign(string name, string application)
        {
            // For name "Pump" and application "Excel", the name checked for duplicates is "Pump
            // (Excel)".
            var applicationName = name + " (" + application + ")";
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("Please provide a valid App Instance Name.", "Invalid Application Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                return true;
            }

            // Only the first character is tested, so "1Pump" fails here while "Pump-1" passes.
            if (!Regex.IsMatch(name, @"^[A-Za-z].*", RegexOptions.IgnoreCase))
            {
                MessageBox.Show("The App Instance Name must begin with a letter A-Z.", "Invalid Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                return true;
            }

            // The match uses string ==, so it is exact and case-sensitive: "pump (Excel)" does not
            // collide with "Pump (Excel)".
            var retVal = checkRequirementName.UniqueApplicationNames.Where(uniqueName => uniqueName == applicationName).FirstOrDefault();
            if (retVal != null)
            {
                MessageBox.Show(string.Format("Requirement with Name:'{0}' already exists.Please provide a different Name.", applicationName), "Duplicate Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                return true;
            }

            checkRequirementName.ApplicationType = application;
            checkRequirementName.ApplicationName = name;
            checkRequirementName.UniqueApplicationName = name;
            return false;
        }

        public void CheckIfValueChangedInDictionary()
        {
            // The flag is reset first, so it ends up true only if this pass finds a difference.
            checkRequirementName.AskforSave = false;
            // Only the requirement's current keys are visited, so a key present only in
            // orignalDictionary does not set the flag.
            foreach (var key in requirement.ApplicationSpecificRequirements.Keys)
            {
                if (orignalDictionary.ContainsKey(key))
                {
                    if (requirement.ApplicationSpecificRequirements[key] != orignalDictionary[key])
                    {
                        checkRequirementName.AskforSave = true;
                        return;
                    }
                }
                else
                {
                    // A key missing from orignalDictionary counts as a change, and the loop stops
                    // at the first change found.
                    checkRequirementName.AskforSave = true;
                    return;
                }
            }
        }
    }
}
