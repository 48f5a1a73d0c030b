using GaldaLor.Synergy.Model.Things;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.ViewModel
{
    using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

    ///<summary>
    /// View model that has attributes of CIFS type of requirement specification that are not specific to a protocol.
    /// Each of its attributes have a pair of Getter and Setter functions than handle respective CIFS attribute binding calls from Views.
    /// A call from the view to set/get a property gets appropriately handled at the ViewModel.
    /// MVVM framework built on top of wpf databinding
    ///</summary>
    [AutoNotifyPropertyChanged]
    public class CIFSApplicationInfoViewModel
    {
        /// <summary>
        /// Dictionary containing all the key-values pairs comprising a CIFS requirement specification
        /// </summary>
        OptionDictionary _applicationSpecificRequirements;
        
        /// <summary>
        /// CIFS protocol specific values and methods. Here Application type and that application specific requirement specification
        /// is added to a ObservableCollection, which would be displayed as richListbox in CIFS views
        /// </summary>
        CIFSViewModel _cifsViewModel;

        /// <summary>
        /// Application types for CIFS protocol
        /// </summary>
        readonly string[] applicationTypes = { "CIFS File Services" };

        /// <summary>
        /// Instantiates strings for CIFS application types, makes an observable collection of the string 
        /// types and shows correct attribute controls and sets default values
        /// </summary>
        public CIFSApplicationInfoViewModel(OptionDictionary applicationSpecificRequirements, CIFSViewModel cifsViewModel)
        {
            // The dictionary is shared with the parameter view models created below, so their
            // edits land in the same key/value store.
            _applicationSpecificRequirements = applicationSpecificRequirements;
            _cifsViewModel = cifsViewModel;
            Applications = new ObservableCollection<string>(applicationTypes.ToList());
            // The panels are sized before the defaults are written, so with no
            // "NumberofUserProfiles" key the getter's fallback of 1 applies and one panel is
            // created.
            ShowBasicOrAdvancedView();
            SetDefaultValues();
        }

        #region Getter and Setter ObservableCollection 

        /// <summary>
        /// Observable collection containing only application type, which is a single string value now
        /// </summary>
        public ObservableCollection<string> Applications
        {
            get;
            private set;
        }

        #endregion

        #region Getter and Setters for Attributes of CIFS Specification

        /// <summary>
        /// Sets the instance name of the CIFS application (the name provided by the user)
        /// </summary>
        public string InstanceName
        {
            get 
            {
                if (!_applicationSpecificRequirements.ContainsKey(Resources.ApplicationNameKey))
                {
                    return string.Empty;
                }

                return _applicationSpecificRequirements[Resources.ApplicationNameKey];
            }
            set 
            {
                // A new name is stored only when the owning view model reports it as neither empty
                // nor already taken; otherwise the dictionary keeps its old value.
                if (!_cifsViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(value, Application))
                {
                    _applicationSpecificRequirements[Resources.ApplicationNameKey] = value;
                    _cifsViewModel.CheckIfValueChangedInDictionary();
                }
            }
        }

        /// <summary>
        /// Sets the type of the CIFS application (CIFS file services). It also updates the headers of the
        /// CIFSApplicationParametersViewModel components with the chosen application type
        /// </summary>
        public string Application 
        {
            get 
            {
                if (!_applicationSpecificRequirements.ContainsKey(Resources.ApplicationKey))
                {
                    // With no stored type, the first entry of Applications is used, which is the
                    // same value SetDefaultValues writes.
                    return Applications[0];
                }

                return _applicationSpecificRequirements[Resources.ApplicationKey];
            }
            set
            {
                // The same uniqueness check runs on the current name paired with the new
                // application type, so a type change can also be refused.
                if (!_cifsViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(InstanceName, value))
                {
                    _applicationSpecificRequirements[Resources.ApplicationKey] = value;
                    _cifsViewModel.CheckIfValueChangedInDictionary();
                    // Headers show the application type, so every panel is relabelled after the
                    // type is stored.
                    ChangeCIFSApplicationType();
                }
            }
        }
        
        /// <summary>
        /// Sets the number of user profiles
        /// </summary>
        public int NumberofUserProfiles
        {
            get
            {
                if (!_applicationSpecificRequirements.ContainsKey("NumberofUserProfiles"))
                {
                    return 1;
                }

                // The value is stored as text; a string that is not an integer makes int.Parse
                // throw.
                return int.Parse(_applicationSpecificRequirements["NumberofUserProfiles"]);
            }
            set
            {
                _applicationSpecificRequirements["NumberofUserProfiles"] = value.ToString();
                _cifsViewModel.CheckIfValueChangedInDictionary();
                // Changing the count immediately adds or removes parameter panels to match it.
                ShowBasicOrAdvancedView();
            }
        }

        /// <summary>
        /// Sets whether virus scanning is required 
        /// </summary>
        public bool VirusScanning
        {
            get
            {
                if (!_applicationSpecificRequirements.ContainsKey("VirusScanning"))
                {
                    return false;
                }

                // Values are written with bool.ToString, giving "True" or "False", which
                // bool.Parse reads back.
                return bool.Parse(_applicationSpecificRequirements["VirusScanning"]);
            }
            set
            {
                _applicationSpecificRequirements["VirusScanning"] = value.ToString();
                _cifsViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Sets whether SMB signing is required
        /// </summary>
        public bool SMBSigning
        {
            get
            {
                if (!_applicationSpecificRequirements.ContainsKey("SMBSigning"))
                {
                    return false;
                }

                return bool.Parse(_applicationSpecificRequirements["SMBSigning"]);
            }
            set
            {
                _applicationSpecificRequirements["SMBSigning"] = value.ToString();
                _cifsViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Sets whether the data is replicating to a SnapMirrored system
        /// </summary>
        public bool SnapMirrored
        {
            get
            {
                if (!_applicationSpecificRequirements.ContainsKey("SnapMirrored"))
                {
                    return false;
                }

                return bool.Parse(_applicationSpecificRequirements["SnapMirrored"]);
            }
            set
            {
                _applicationSpecificRequirements["SnapMirrored"] = value.ToString();
                _cifsViewModel.CheckIfValueChangedInDictionary();
            }
        }
        #endregion

        #region UI Display Functions

        /// <summary>
        /// Sets a default value of a single user profile, the first application type and
        /// virus scanning, SMB signing and SnapMirror to false
        /// </summary>
        void SetDefaultValues()
        {
            // Defaults are written only for missing keys, so values already saved on an existing
            // requirement are kept.
            if (!_applicationSpecificRequirements.ContainsKey("NumberofUserProfiles"))
            {
                _applicationSpecificRequirements["NumberofUserProfiles"] = Convert.ToString(1);
            }

            if (!_applicationSpecificRequirements.ContainsKey(Resources.ApplicationKey))
            {
                _applicationSpecificRequirements[Resources.ApplicationKey] = Applications[0];            
            }

            if (!_applicationSpecificRequirements.ContainsKey("VirusScanning"))
            {
                _applicationSpecificRequirements["VirusScanning"] = false.ToString();
            }

            if (!_applicationSpecificRequirements.ContainsKey("SMBSigning"))
            {
                _applicationSpecificRequirements["SMBSigning"] = false.ToString();
            }

            if (!_applicationSpecificRequirements.ContainsKey("SnapMirrored"))
            {
                _applicationSpecificRequirements["SnapMirrored"] = false.ToString();
            }
        }

        /// <summary>
        /// Adds/subtracts parameter view models based on the number of user profiles that the user provides as input
        /// </summary>
        void ShowBasicOrAdvancedView()
        {
            // Panel numbering is 1-based and follows list order, so adding and removing only
            // happens at the tail.
            int currentLisCount = _cifsViewModel.CIFSApplicationParametersViewModels.Count;

            // The do/while bodies run at least once, which is correct because each branch is
            // entered only when the counts differ.
            if (NumberofUserProfiles > currentLisCount)
            {
                do
                {
                    // The count is incremented before use, so with 1 existing panel and 3 profiles
                    // this creates panels 2 and 3.
                    var cifsApplicationParametersViewModel = new CIFSApplicationParametersViewModel(_applicationSpecificRequirements, ++currentLisCount, _cifsViewModel);
                    cifsApplicationParametersViewModel.UpdateApplicationParamHeader(Application, currentLisCount);
                    _cifsViewModel.CIFSApplicationParametersViewModels.Add(cifsApplicationParametersViewModel);
                }
                while (currentLisCount < NumberofUserProfiles);
            }
            else if (NumberofUserProfiles < currentLisCount && currentLisCount > 0)
            {
                do
                {
                    // Removing from the end keeps the numbers and headers of the remaining panels
                    // unchanged; going from 4 to 2 drops panels 4 and then 3.
                    _cifsViewModel.CIFSApplicationParametersViewModels.RemoveAt(currentLisCount - 1);
                    currentLisCount = _cifsViewModel.CIFSApplicationParametersViewModels.Count;
                }
                while (currentLisCount > NumberofUserProfiles && currentLisCount > 0);
            }
            else if (NumberofUserProfiles == currentLisCount && currentLisCount > 0)
            {
                // With equal counts only the last panel's header is refreshed; this branch runs
                // only when at least one panel exists.
                var cifsApplicationParametersViewModels = _cifsViewModel.CIFSApplicationParametersViewModels[currentLisCount - 1];
                cifsApplicationParametersViewModels.UpdateApplicationParamHeader(Application, currentLisCount);
            }
        }

        /// <summary>
        /// Updates the header of every listbox item with the currently chosen CIFS application type
        /// and the item's position in the list
        /// </summary>
        void ChangeCIFSApplicationType()
        {
            (_cifsViewModel.CIFSApplicationParametersViewModels.ToList()).ForEachWithIndex((cifsApplicationParametersViewModels, index) =>
                {
                    // ForEachWithIndex passes the index, and it is incremented so that headers use
                    // the same 1-based numbering as ShowBasicOrAdvancedView.
                    cifsApplicationParametersViewModels.UpdateApplicationParamHeader(Application, ++index);
                });
        }
        #endregion
    }
}
