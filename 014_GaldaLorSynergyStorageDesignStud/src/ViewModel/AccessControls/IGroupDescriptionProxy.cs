/*
 * Exposes an IGroup as a bindable member summary: when the base class calls
 * UpdateDescriptionProperties, Description is rebuilt from DescribesIGroupMembers. For indirect
 * validation, the wrapped group itself becomes the validation target.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Core.Aspects;
using PostSharp.Aspects;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class IGroupDescriptionProxy : DescriptionProxyOfNotifiable<IGroup>, INeedIndirectValidation
    {
        [AutoNotifyPropertyChanged]
        public string Description { get; private set; }

        protected override void UpdateDescriptionProperties(Model.Things.IGroup igroup)
        {
            this.Description = DescribesIGroupMembers.GetDescription(igroup);
        }

        void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            // With no wrapped object, the target changer is not called.
            if (this.OriginalObject != null)
            {
                targetChanger.SetNewTarget(OriginalObject, null);
            }
        }
    }
}
