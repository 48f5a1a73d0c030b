using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Stack: does not share a stack with DS4486 and any other shelf model
    /// </summary>
    public class StackWithDS4486IsHomogenous : ValidatesSpecificProperty<Stack, INotifiableCollection<Shelf>>
    {
        /// <summary>
        /// Property name we want to be registered for validation for a given part.
        /// </summary>
        public override string PropertyName
        {
            get { return "Shelves"; }
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <param name="shelves">Shelves which exist in the DM</param>
        protected override void ValidateProperty(INotifiableCollection<Shelf> shelves)
        {
            // Registers the bound platform as a target so a change of platform version reruns the
            // rule.
            this.GetValueAndAddTargets((Stack p) => p.StorageSystem.BoundPlatformIfKnown);
            // Can't process an empty list of shelves
            if (shelves.Count == 0)
            {
                AddDebugMessageForNoShelves();
                return;
            }

            ValidateShelfModelNames(shelves);
        }

        /// <summary>
        /// Validate shelf model names in the list
        /// </summary>
        /// <param name="shelves">Shelves</param>
        private void ValidateShelfModelNames(INotifiableCollection<Shelf> shelves)
        {
            var modelNames = GetDistinctShelfModelNames(shelves);
            ValidateShelfModelNames(modelNames);
        }

        /// <summary>
        /// Validate model names
        /// </summary>
        /// <param name="modelNames">Names of shelf models</param>
        private void ValidateShelfModelNames(List<string> modelNames)
        {
            if (!modelNames.Contains("DS4486"))
            {
                AddDebugMessageForNoDS4486Shelves();
                return;
            }

            // Without a known platform there is no version to check against.
            var boundPlatform = CurrentPart.StorageSystem.BoundPlatformIfKnown;
            if (boundPlatform == null)
            {
                Add.Debug("can't check DS4486 stack mixing: bound platform is not known");
                return;
            }
            string version = boundPlatform.Version;

            // Mixing only fails below version 8.1.4; from 8.1.4 up a DS4486 may share a stack.
            // With DS4486 and DS2246 on 8.1.2, the count is 2, so this is an error.
            if (modelNames.Count > 1 && OntapVersion.FromVersionString(version) < OntapVersion.FromVersionString("8.1.4"))
            {
                AddErrorMessage();
            }
        }

        /// <summary>
        /// Add the error message
        /// </summary>
        private void AddErrorMessage()
        {
            Add.Error("DS4486 shelves must not share a stack with other shelf models");
        }

        /// <summary>
        /// Add debug message for no DS 4486 shelves
        /// </summary>
        private void AddDebugMessageForNoDS4486Shelves()
        {
            Add.Debug("stack has no DS4486 shelves");
        }

        /// <summary>
        /// Add debug message for no shelves
        /// </summary>
        private void AddDebugMessageForNoShelves()
        {
            Add.Debug("stack has no shelves; can't cross-check DS4486 homogeneity");
        }

        /// <summary>
        /// Get the distinct shelf model names
        /// </summary>
        /// <param name="shelves">Shelves</param>
        /// <returns>List of distinct shelf model names</returns>
        private List<string> GetDistinctShelfModelNames(IEnumerable<Shelf> shelves)
        {
            // Distinct names mean three DS4486 shelves give a count of 1; a shelf with unknown
            // model adds an empty name, which counts as another model.
            return shelves.Select(GetShelfModelName).Distinct().ToList();
        }

        /// <summary>
        /// Get the shelf model name fot the given shelf
        /// </summary>
        /// <param name="shelf">Shelf</param>
        /// <returns>Shelf model name</returns>
        private string GetShelfModelName(Shelf shelf)
        {
            // Reading the model registers it as a target so changing a shelf's model reruns the
            // rule.
            var row = GetValueAndAddTargets(shelf, s => s.ShelfModelIfKnown);
            if (row != null)
            {
                return row.ShelfName;
            }
            return string.Empty;
        }

        /// <summary>
        /// String that describes the validation we are doing.
        /// Make sure what we claim we do is consistent with Property Name above.
        /// </summary>
        /// <returns>string to display for this validator</returns>
        public override string ToString()
        {
            return "stack with DS4486 is homogenous";
        }
    }
}
