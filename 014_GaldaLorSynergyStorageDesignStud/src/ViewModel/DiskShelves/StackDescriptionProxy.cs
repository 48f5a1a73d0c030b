/*
 * Keeps a readable Description for a Stack and points validation at the stack itself. The
 * overrides tell the DescriptionProxyOfNotifiable base which stack property names and which
 * sub-collection, the shelves, bear on the description, and UpdateDescriptionProperties rebuilds
 * Description from the stack. The INeedIndirectValidation members hand back OriginalObject so
 * validation of this proxy is redirected to it.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public partial class StackDescriptionProxy : DescriptionProxyOfNotifiable<Stack>, INeedIndirectValidation
    {
        /// <summary>
        /// Written only by UpdateDescriptionProperties.
        /// </summary>
        public string Description
        {
            get;
            private set;
        }

        protected override IEnumerable<string> GetInterestingPropertyNames()
        {
            yield return "AllChannelMappings";
            yield return "Name";
        }

        protected override IEnumerable<INotifyCollectionChanged> GetInterestingSubCollections(Stack stack)
        {
            yield return stack.Shelves;
        }

        protected override void UpdateDescriptionProperties(Stack stack)
        {
            if(string.IsNullOrEmpty(stack.Name))
            {
                StringBuilder sb  = new StringBuilder();
                var idString = stack.Identifier.ToString();
                // Takes the first character of each hyphen-separated part of the identifier text;
                // for "ab-cd-ef" this gives "ace", so Description becomes "stack-ace-" followed by
                // the stack description.
                idString.Split('-').ToList().ForEach(item => sb.Append(item[0]));
                Description = string.Format("stack-{0}-{1}", sb, DescribesStacksAndShelvesAndDrives.GetDescription(stack));
            }
            else
            {
                // A named stack uses its name in place of the "stack" prefix and the abbreviation.
                Description = string.Format("{0}-{1}", stack.Name, DescribesStacksAndShelvesAndDrives.GetDescription(stack));
            }
        }

        #region INeedIndirectValidation Members

        public System.Tuple<object, string> GetNewValidationTarget(string propertyName)
        {
            if (OriginalObject != null)
            {
                // The target is the original stack with a null property name; without an original
                // object null is returned.
                return System.Tuple.Create<object, string>(OriginalObject, null);
            }
            return null;
        }

        void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            if (OriginalObject != null)
            {
                targetChanger.SetNewTarget(OriginalObject, null);
            }

        }
        #endregion
    }
}
