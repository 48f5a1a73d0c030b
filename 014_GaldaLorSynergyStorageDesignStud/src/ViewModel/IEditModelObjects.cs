using System.ComponentModel;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    /// <summary>
    /// Editors must support begin, cancel and end editing and per-property error text in addition
    /// to creating their own view.
    /// </summary>
    public interface IEditModelObjects : ICreateView, IEditableObject, IDataErrorInfo
    {
        // Used by the BreadCrumbs display
        string ObjectTitle { get; }
        bool DoesDisplayObjectTitle { get; }

        // This is the model being modified for the BreadCrumb display
        BelongsToScenario EditingObject { get; }

        /// <summary>
        /// Reports whether the given context belongs to this editor; Open switches the UI to it.
        /// </summary>
        bool CheckAppropriateUIContext(object context);
        void OpenAppropriateUIContext(object context);
    }
}
