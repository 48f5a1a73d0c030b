/*
 * Models one access-control entry within a scenario: a user group, a rights string and the owning
 * AccessControlList, with Name shown as "group/rights", e.g. "admins/read".
 */
using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using PostSharp.Extensibility;

namespace GaldaLor.Synergy.Model.Things
{
    [HasInheritedAttribute]
    [Serializable]
    public class ACLEntry : BelongsToScenario
    {
        [AutoNotifyPropertyChanged]
        public AccessControlList AccessControlList { get; set; }

        [AutoNotifyPropertyChanged]
        public string UserGroup { get; set; }

        [AutoNotifyPropertyChanged]
        public string Rights { get; set; }

        public string Name { get { return string.Format("{0}/{1}", UserGroup, Rights); } }

        public override void Delete()
        {
            // The link to the owning list is cleared before the base deletion runs.
            AccessControlList = null;
            base.Delete();
        }

        public ACLEntry()
        {
            InitializeAspects();
        }
    }
}
