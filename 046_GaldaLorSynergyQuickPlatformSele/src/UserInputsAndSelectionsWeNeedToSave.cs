/*
 * Serializable bundle of everything the user entered and chose: storage requirements,
 * drive/shelf/OS selections, the chosen model, license selections and build options.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System;
    using System.Collections.Generic;

    using GaldaLor.Synergy.CommonMath;

    // Set of data we need to remember
    [Serializable]
    public class UserInputsAndSelectionsWeNeedToSave
    {
        public StorageRequirementSelections StorageRequirementSelections { get; set; }

        public DiskShelfAndOperatingSystemSelections DiskShelfAndOperatingSystemSelections { get; set; }

        /// <summary>
        /// The model's Image field is marked NonSerialized, so it is not stored with the saved
        /// state.
        /// </summary>
        public ModelInformation SelectedModel { get; set; }

        /// <summary>
        /// Serialization stores the object behind this interface, so it must be a serializable
        /// collection.
        /// </summary>
        public IEnumerable<LicenseOptionSelection> LicenseOptionSelections { get; set; }

        public SystemBuildOptions SystemBuildOptionSelections { get; set; }
    }
}
