/*
 * Presents one application profile's parameters as typed properties over a shared OptionDictionary
 * of strings, where each key is a field name followed by the profile count. The constructor stores
 * the dictionary, profile count and parent view model, builds the UserTypes and IOSize lists from
 * private arrays, then seeds any missing keys. Each setter writes the string form of its value and
 * then calls CheckIfValueChangedInDictionary on the parent. Getters parse the stored string and
 * fall back to a built-in value when the key is absent. Setting UserType also rewrites
 * NumberofIOPS from a fixed table and raises a change notice for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.ViewModel;

namespace GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class VirtualDesktopApplicationParamentersViewModel
    {
        /// <summary>
        /// Shared store for this profile's values. With profileCount 3, CDriveSize lives under the
        /// key "CDriveSize3".
        /// </summary>
        private OptionDictionary applicationSpecificRequirements;
        /// <summary>
        /// Used only as the key suffix for every dictionary read and write in this class.
        /// </summary>
        private int profileCount;
        /// <summary>
        /// Parent view model that is told after every property write, through
        /// CheckIfValueChangedInDictionary.
        /// </summary>
        private VirtualDesktopViewModel virtualDesktopViewModel;
        public VirtualDesktopApplicationParamentersViewModel(
            OptionDictionary applicationSpecificRequiremets,
            int profileCount,
            VirtualDesktopViewModel virtualDesktopViewModel)
        {
            applicationSpecificRequirements = applicationSpecificRequiremets;
            this.profileCount = profileCount;
            this.virtualDesktopViewModel = virtualDesktopViewModel;
            // UserTypes and IOSize must be filled before SetDefaultValues runs, because it reads
            // UserTypes[0] and IOSize[0]. The arrays they copy exist already, since field
            // initializers run before the constructor body.
            UserTypes = new List<string>(userType.ToList());
            IOSize = new List<string>(inputOutputSize.ToList());
            // Adds only the keys that are absent, so values already in a reused dictionary are
            // kept.
            SetDefaultValues();
        }

        public string ApplicationParameterHeading { get; private set; }

        /// <summary>
        /// Index 0 is the default user type. The strings must match the switch cases in the
        /// UserType setter exactly, or no IOPS value is applied.
        /// </summary>
        private string[] userType = new string[] { "Light Task Worker", "Task Worker", "Knowledge Worker", "Power User", "Heavy User", "Extreme User" };
        /// <summary>
        /// Index 0, "4KB", is the default for both ReadIOSize and WriteIOSize.
        /// </summary>
        private string[] inputOutputSize = new string[] { "4KB", "8KB" };

        public void UpdateApplicationParamHeader(string applicationType, int profileNumber)
        {
            // For example, ("Desktop", 3) gives "Application Parameters (Desktop - Profile 3)".
            ApplicationParameterHeading = "Application Parameters (" + applicationType + " - Profile " + profileNumber + ")";
        }
        public List<string> UserTypes { get; private set; }

        public List<string> IOSize { get; private set; }

        #region User Entered Values based on profile

        public int NumberofUsersforProfile
        {
            // int.Parse throws if the stored string is not an integer. A missing key yields 0, but
            // the constructor seeds this key with "1".
            get { return applicationSpecificRequirements.ContainsKey("NumberofUsersforProfile" + profileCount) ? int.Parse(applicationSpecificRequirements["NumberofUsersforProfile" + profileCount]) : 0; }
            set { applicationSpecificRequirements["NumberofUsersforProfile" + profileCount] = value.ToString();
                  virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }


        public int NumberofIOPS
        {
            // The fallback of 2 equals the IOPS that the UserType setter assigns to "Light Task
            // Worker", the default user type.
            get { return applicationSpecificRequirements.ContainsKey("NumberofIOPS" + profileCount) ? int.Parse(applicationSpecificRequirements["NumberofIOPS" + profileCount]) : 2; }
            set { applicationSpecificRequirements["NumberofIOPS" + profileCount] = value.ToString();
                  virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int CDriveSize
        {
            // The getter's fallback is 0, but SetDefaultValues stores "1". After construction, the
            // stored 1 is what is read.
            get { return applicationSpecificRequirements.ContainsKey("CDriveSize" + profileCount) ? int.Parse(applicationSpecificRequirements["CDriveSize" + profileCount]) : 0; }
            set { applicationSpecificRequirements["CDriveSize" + profileCount] = value.ToString();
                  virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int Read
        {
            // SetDefaultValues does not seed Read or Write, so both read as 0 until they are first
            // set.
            get { return applicationSpecificRequirements.ContainsKey("Read" + profileCount) ? int.Parse(applicationSpecificRequirements["Read" + profileCount]) : 0; }
            set { applicationSpecificRequirements["Read" + profileCount] = value.ToString();
                  virtualDesktopViewModel.CheckIfValueChangedInDictionary();

            }
        }

        public int Write
        {
            get { return applicationSpecificRequirements.ContainsKey("Write" + profileCount) ? int.Parse(applicationSpecificRequirements["Write" + profileCount]) : 0; }
            set { applicationSpecificRequirements["Write" + profileCount] = value.ToString();
                  virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }
        
        public int WorkingSetSize
        {
            // The fallback of 5 matches the value that SetDefaultValues stores.
            get { return applicationSpecificRequirements.ContainsKey("WorkingSetSize" + profileCount) ? int.Parse(applicationSpecificRequirements["WorkingSetSize" + profileCount]) : 5; }
            set { applicationSpecificRequirements["WorkingSetSize" + profileCount] = value.ToString();
                  virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }  

        public double VMMemorySize
        {
            // double.Parse and ToString both use the current culture, so a value written and read
            // under the same culture round-trips. The fallback is 0.5, while the seeded value is
            // "1".
            get { return applicationSpecificRequirements.ContainsKey("VMMemorySize" + profileCount) ? double.Parse(applicationSpecificRequirements["VMMemorySize" + profileCount]) : 0.5; }
            set { applicationSpecificRequirements["VMMemorySize" + profileCount] = value.ToString();
                  virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }  
        
        public int UniqueDataperVM
        {
            get { return applicationSpecificRequirements.ContainsKey("UniqueDataperVM" + profileCount) ? int.Parse(applicationSpecificRequirements["UniqueDataperVM" + profileCount]) : 0; }
            set { applicationSpecificRequirements["UniqueDataperVM" + profileCount] = value.ToString();
                  virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }   

        public string ReadIOSize
        {
            // Returns the raw stored string. It is not checked against the IOSize list.
            get
            {
                if (applicationSpecificRequirements.ContainsKey("ReadIOSize" + profileCount))
                {
                   return  applicationSpecificRequirements["ReadIOSize" + profileCount];
                    
                }
                else
                {
                    return inputOutputSize[0]; 
                    
                }
                 
               
            }
            set
            {
                // The value is stored as given, with no check that it is one of the IOSize
                // entries.
                applicationSpecificRequirements["ReadIOSize" + profileCount] = value;
                virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public string WriteIOSize
        {
            get
            {
                if (applicationSpecificRequirements.ContainsKey("WriteIOSize" + profileCount))
                {
                    return applicationSpecificRequirements["WriteIOSize" + profileCount];
                }
                else
                {
                    return inputOutputSize[0];
                
                }
                
            }
            set
            {
                applicationSpecificRequirements["WriteIOSize" + profileCount] = value;
                virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }


        public int RandomReadLatency
        {
            // The fallback of 20 matches the value that SetDefaultValues stores.
            get { return applicationSpecificRequirements.ContainsKey("RandomReadLatency" + profileCount) ? int.Parse(applicationSpecificRequirements["RandomReadLatency" + profileCount]) : 20; }
            set { applicationSpecificRequirements["RandomReadLatency" + profileCount] = value.ToString();
                  virtualDesktopViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public string UserType
        {
            // With no stored key, this returns UserTypes[0], "Light Task Worker".
            get { return applicationSpecificRequirements.ContainsKey("UserType" + profileCount) ? applicationSpecificRequirements["UserType" + profileCount] : UserTypes[0] ; }
            set {
                // The user type is stored and reported before NumberofIOPS changes. The
                // NumberofIOPS setter then writes its own key and calls
                // CheckIfValueChangedInDictionary again.
                applicationSpecificRequirements["UserType" + profileCount] = value;
                virtualDesktopViewModel.CheckIfValueChangedInDictionary();
                // Maps the user type to IOPS. For example, "Power User" stores "12" under
                // NumberofIOPS plus the profile count. A string matching no case leaves IOPS
                // unchanged, but the NumberofIOPS change notice after the switch is still raised.
                switch (value)
                {
                    case "Light Task Worker":
                        NumberofIOPS = 2;
                        break;
                    case "Task Worker":
                        NumberofIOPS = 4;
                        break;

                    case "Knowledge Worker":
                        NumberofIOPS = 8;
                        break;
                    case "Power User":
                        NumberofIOPS = 12;
                        break;
                    case "Heavy User":
                        NumberofIOPS = 16;
                        break;
                    case "Extreme User":
                        NumberofIOPS = 20;
                        break;
                }
                ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("NumberofIOPS");
                
            }
        }

        #endregion
        
        /// <summary>
        /// Writes only keys that are absent. The seeded values are users 1, C drive 1, working set
        /// 5, IOPS 2, VM memory 1, unique data 1, latency 20, and "4KB" for both IO sizes. Read and
        /// Write are not seeded.
        /// </summary>
        private void SetDefaultValues()
        {
            // Default values for all the 10 columns in Applciation Requirement grid.
            
            if (!applicationSpecificRequirements.ContainsKey("UserType" + profileCount))
                applicationSpecificRequirements["UserType" + profileCount] = UserTypes[0];
            // Convert.ToString(1) stores "1", which int.Parse in the getter reads back as 1.
            if (!applicationSpecificRequirements.ContainsKey("NumberofUsersforProfile" + profileCount))
                applicationSpecificRequirements["NumberofUsersforProfile" + profileCount] = Convert.ToString(1);
            if (!applicationSpecificRequirements.ContainsKey("CDriveSize" + profileCount))
                applicationSpecificRequirements["CDriveSize" + profileCount] = Convert.ToString(1);
            if (!applicationSpecificRequirements.ContainsKey("WorkingSetSize" + profileCount))
                applicationSpecificRequirements["WorkingSetSize" + profileCount] = Convert.ToString(5);
            // The seeded "2" matches the IOPS for the seeded user type, UserTypes[0].
            if (!applicationSpecificRequirements.ContainsKey("NumberofIOPS" + profileCount))
                applicationSpecificRequirements["NumberofIOPS" + profileCount] = Convert.ToString(2);
            // The stored "1" overrides the getter's 0.5 fallback from the start.
            if (!applicationSpecificRequirements.ContainsKey("VMMemorySize" + profileCount))
                applicationSpecificRequirements["VMMemorySize" + profileCount] = Convert.ToString(1);
            if (!applicationSpecificRequirements.ContainsKey("UniqueDataperVM" + profileCount))
                applicationSpecificRequirements["UniqueDataperVM" + profileCount] = Convert.ToString(1);
            if (!applicationSpecificRequirements.ContainsKey("RandomReadLatency" + profileCount))
                applicationSpecificRequirements["RandomReadLatency" + profileCount] = Convert.ToString(20);
            // IOSize[0] is the same "4KB" that the ReadIOSize and WriteIOSize getters return when
            // their key is missing.
            if (!applicationSpecificRequirements.ContainsKey("ReadIOSize" + profileCount))
                applicationSpecificRequirements["ReadIOSize" + profileCount] = IOSize[0];
            if (!applicationSpecificRequirements.ContainsKey("WriteIOSize" + profileCount))
                applicationSpecificRequirements["WriteIOSize" + profileCount] = IOSize[0];
        }

    }
}
