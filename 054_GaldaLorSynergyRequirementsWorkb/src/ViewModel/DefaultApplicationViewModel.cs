/*
 * Wraps a requirement for the default editing view. It takes the requirement's type identifier and
 * copies its application-specific key/value pairs into a dictionary. The copy is made once in the
 * constructor, so later changes to the requirement's pairs do not show up here.
 */
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.RequirementsWorkbench.Common.ViewModel;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class DefaultApplicationViewModel : BaseViewModel
    {
        #region Fields
        private string applicationType;
        private Dictionary<string, string> defaultApplicationParameters;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="requirement">Requirement object</param>
        public DefaultApplicationViewModel(Requirement requirement, ICheckRequirementName checkRequirementName)
            : base (requirement, checkRequirementName)
        {
            this.ApplicationType = requirement.RequirementTypeIdentifier;
            this.DefaultApplicationParameters = new Dictionary<string, string>();
            // Each key gets a colon appended, so "Port" is stored as "Port:", and a lookup by the
            // plain key will miss. Distinct source keys stay distinct after the suffix, but a
            // repeated key would make Add throw.
            requirement.ApplicationSpecificRequirements.ToList().ForEach(kvp => this.DefaultApplicationParameters.Add(kvp.Key + ":", kvp.Value));
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the application type.
        /// </summary>
        public string ApplicationType
        {
            get { return this.applicationType; }
            private set { this.applicationType = value; }
        }
        
        /// <summary>
        /// Dictionary holding default application parameters. 
        /// </summary>
        public Dictionary<string, string> DefaultApplicationParameters
        {
            get { return this.defaultApplicationParameters; }
            // Assigning a new dictionary replaces the copy made in the constructor and does not
            // write anything back to the requirement.
            set { this.defaultApplicationParameters = value; }
        }
        #endregion
    }
}
