using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using System.ComponentModel;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Text;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    /// <summary>
    /// A convenient EditorViewModel that handles editing, INotifyPropertyChanged, and validation for you. It applies for the scenario pattern, where a
    /// work instance of a model object is defined along with a few other properties that are of interest to what the model object and instance means in
    /// the context of different prameters or other objects being designed in a scenario. This view model provides a common ViewModel pattern with boilerplate
    /// code for this. Just define the current object ("EditingObject") and how the view can/should present the object using "ObjectTitle" default parameter
    /// which is used to display the overall tree node of the editor on a tree or list. Additional parameters and properties can be used to put the object
    /// in the context of a scenario.
    /// </summary>
    public abstract partial class EditorViewModelBase : IEditModelObjects, ICreateView, IEditableObject, IDataErrorInfo
    {
        private System.Windows.Controls.UserControl myView;

        #region boilerplate

        public abstract System.Windows.Controls.UserControl CreateView();

        [AutoNotifyPropertyChanged]
        public string ObjectTitle { get; set; }

        [AutoNotifyPropertyChanged]
        public BelongsToScenario EditingObject { get; set; }

        public virtual bool DoesDisplayObjectTitle
        {
            get { return true; }
        }

        public virtual bool CheckAppropriateUIContext(object context)
        {
            return true;
        }

        public virtual void OpenAppropriateUIContext(object context)
        {
            throw new NotImplementedException("Editor instance does not define custom OpenAppropriateUIContext"); 
        }

        [AutoNotifyPropertyChanged]
        public bool IsEditing { get; private set; }

        public System.Windows.Controls.UserControl MyView
        {
            get
            {
                // The view is created once and bound to this instance. Later calls return the same
                // control.
                if (myView == null)
                {
                    myView = CreateView();                    
                    myView.DataContext = this;

                }
                return myView;
            }           
        }
        #endregion

        #region ValidationEnterprise Library
        public string Error
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Runs every validation rule on the whole object and joins the messages one per
                // line. An empty result means valid.
                ValidationResults results = ValidationFactory.CreateValidator(GetType()).Validate(this);
                foreach (ValidationResult result in results)
                {
                    sb.AppendLine(result.Message);
                }
                return sb.ToString();
            }
        }

        public virtual bool IsValid
        {
            // Each read re-runs full validation through Error.
            get { return string.IsNullOrEmpty(Error); }
        }

        // Do an edit check data column by column
        public virtual string this[string propertyName]
        {
            get
            {
                // The whole object is validated on every column lookup, and only the first message
                // whose key matches the property is returned.
                ValidationResults results = ValidationFactory.CreateValidator(GetType()).Validate(this);
                foreach (ValidationResult result in results)
                {
                    if (result.Key == propertyName)
                    {
                        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsValid");
                        return result.Message;
                    }
                }
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsValid");
                return string.Empty;
            }
        }

        public virtual void BeginEdit()
        {
            IsEditing = true;
        }

        public virtual void CancelEdit()
        {
            // A null property name tells listeners that all properties may have changed, so bound
            // controls re-read every value.
            IsEditing = false;
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(null);
        }

        public virtual void EndEdit()
        {
            IsEditing = false;
        }
        #endregion
    }
}
