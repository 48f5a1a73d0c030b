/*
 * Exposes one profile's CIFS application parameters (user count, concurrency, user type, home
 * directory size) as properties backed by a shared OptionDictionary of strings. Each value lives
 * under its name plus the profile number, so several instances can share one dictionary without
 * clashing. Getters parse the stored string or fall back to a default, and setters write the
 * string back and then ask the owning CIFSViewModel to check the dictionary for changes. The
 * constructor seeds any missing keys before the properties are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class CIFSApplicationParametersViewModel
    {
        /// <summary>
        /// The first entry, "Light", is the default user type, both when seeding and when the key
        /// is missing.
        /// </summary>
        private readonly string[] userTypes = {
                "Light","Medium","Heavy"};
        /// <summary>
        /// Shared with the caller and written in place, so all edits here are visible to whoever
        /// else holds this dictionary.
        /// </summary>
        OptionDictionary applicationSpecificRequirements;
        /// <summary>
        /// Appended to every key, e.g. profileCount 2 gives "NumberOfUsers2", keeping profiles
        /// apart in the shared dictionary.
        /// </summary>
        int profileCount;
        CIFSViewModel cifsViewModel;

        public CIFSApplicationParametersViewModel(
           OptionDictionary applicationSpecificRequirements,int profileCount, CIFSViewModel cifsViewModel)
        {
            this.applicationSpecificRequirements = applicationSpecificRequirements;
            UserTypes = new List<string>(userTypes.ToList());
            this.profileCount = profileCount;
            this.cifsViewModel = cifsViewModel;
            // Runs last because it needs both the dictionary and profileCount assigned, and reads
            // UserTypes for its default.
            SetDefaultValues();
        }

        public List<string> UserTypes { get; private set; }
        public string ApplicationParameterHeading { get; private set; }
        public int NumberOfUsers
        {
            get
            {
                // The 0 fallback applies only when the key is absent, such as after removal
                // elsewhere, since the constructor seeds it with "1".
                if (!applicationSpecificRequirements.ContainsKey("NumberOfUsers" + profileCount))
                {
                    return 0;
                }
                // int.Parse throws a FormatException if the stored string is not an integer.
                return int.Parse(applicationSpecificRequirements["NumberOfUsers" + profileCount]);                
            }
            set
            {
                applicationSpecificRequirements["NumberOfUsers" + profileCount] = value.ToString();
                // Called after the write, so the parent sees the new value when it compares.
                cifsViewModel.CheckIfValueChangedInDictionary();
            }
        }
        public int Concurrency
        {
            get
            {
                if (!applicationSpecificRequirements.ContainsKey("Concurrency" + profileCount))
                {
                    return 0;
                }
                return int.Parse(applicationSpecificRequirements["Concurrency" + profileCount]);                                
            }
            set
            {
                applicationSpecificRequirements["Concurrency" + profileCount] = value.ToString();
                cifsViewModel.CheckIfValueChangedInDictionary();
            }
        }
        public string UserType
        {
            get
            {
                if (!applicationSpecificRequirements.ContainsKey("UserType" + profileCount))
                {
                    return UserTypes[0];
                }
                return applicationSpecificRequirements["UserType" + profileCount];                                
            }
            set
            {
                applicationSpecificRequirements["UserType" + profileCount] = value;
                cifsViewModel.CheckIfValueChangedInDictionary();
            }
        }
        public int SizeofHomeDirectory
        {
            get
            {
                if (!applicationSpecificRequirements.ContainsKey("SizeofHomeDirectory" + profileCount))
                {
                    return 0;
                }
                return int.Parse(applicationSpecificRequirements["SizeofHomeDirectory" + profileCount]);                                
            }
            set
            {
                applicationSpecificRequirements["SizeofHomeDirectory" + profileCount] = value.ToString();
                cifsViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public void UpdateApplicationParamHeader(string applicationType, int profileNumber)
        {
            // For "Excel" and profile 3 this gives "Application Parameters (Excel - Profile 3)".
            ApplicationParameterHeading = "Application Parameters" + " (" + applicationType + " - Profile " + profileNumber + ")";
        }
        /// <summary>
        /// Adds only missing keys, so values already loaded into the dictionary are kept, and there
        /// are no change notifications to the parent.
        /// </summary>
        private void SetDefaultValues()
        {
            if (!applicationSpecificRequirements.ContainsKey("NumberOfUsers" + profileCount))
            {
                applicationSpecificRequirements["NumberOfUsers" + profileCount] = Convert.ToString(1);
            }
            if (!applicationSpecificRequirements.ContainsKey("UserType" + profileCount))
            {
                applicationSpecificRequirements["UserType" + profileCount] = UserTypes[0];
            }
            if (!applicationSpecificRequirements.ContainsKey("SizeofHomeDirectory" + profileCount))
            {
                applicationSpecificRequirements["SizeofHomeDirectory" + profileCount] = Convert.ToString(1);
            }
            if (!applicationSpecificRequirements.ContainsKey("Concurrency" + profileCount))
            {
                applicationSpecificRequirements["Concurrency" + profileCount] = Convert.ToString(1);
            }
        }
    }
}
