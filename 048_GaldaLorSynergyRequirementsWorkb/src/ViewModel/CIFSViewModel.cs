/*
 * View model for one requirement that composes three child view models: application info built
 * from the requirement's application-specific data, a collection for parameter entries, and notes.
 * All three are created in the constructor and exposed for data binding. Change notification comes
 * from the AutoNotifyPropertyChanged aspect, and the explicit event and empty hook methods give it
 * the members it works through.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using PostSharp.Extensibility;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.RequirementsWorkbench.Common.ViewModel;
using GaldaLor.Synergy.RequirementsWorkbench.Resources;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Common.View;

namespace GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class CIFSViewModel : BaseViewModel, IHaveOnPropertyChangedMethod, INotifyPropertyChanged, IHaveOnExtendedPropertyChangedMethod
    {
        /// <summary>
        /// Set only in the constructor; the private setter stops bound views from replacing it.
        /// </summary>
        private CIFSApplicationInfoViewModel _CIFSApplicationInfoViewModel; 
        public CIFSApplicationInfoViewModel CIFSApplicationInfoViewModel 
        { 
            get { return _CIFSApplicationInfoViewModel; } 
            private set { _CIFSApplicationInfoViewModel = value; }
        }

        /// <summary>
        /// Created empty and not filled anywhere in this class; adding or removing items raises the
        /// collection's own change events.
        /// </summary>
        private ObservableCollection<CIFSApplicationParametersViewModel> _CIFSApplicationParametersViewModels; 
        public ObservableCollection<CIFSApplicationParametersViewModel> CIFSApplicationParametersViewModels 
        { 
            get { return _CIFSApplicationParametersViewModels; } 
            private set { _CIFSApplicationParametersViewModels = value; }
        }

        private NotesViewModel _NotesViewModel; 
        public NotesViewModel NotesViewModel 
        { 
            get { return _NotesViewModel; } 
            private set { _NotesViewModel = value; }
        }

        public CIFSViewModel(
                Requirement requirement, 
                ICheckRequirementName checkRequirementName
            ): base(
                    requirement,
                    checkRequirementName
                )
        {
            CIFSApplicationParametersViewModels = new ObservableCollection<CIFSApplicationParametersViewModel>();
            // Passes this parent instance along. A null requirement fails here when its
            // ApplicationSpecificRequirements is read.
            CIFSApplicationInfoViewModel = new CIFSApplicationInfoViewModel(requirement.ApplicationSpecificRequirements, this); 
            // Notes get the whole requirement and the same name checker given to the base class.
            NotesViewModel = new NotesViewModel(requirement, checkRequirementName);
        }

        #region INotifyPropertyChanged stuff

        // Fixup hack: PostSharp does not use the correct version of INotifyPropertyChanged because
        // PostSharp only sees GaldaLor.Synergy.Core.Interfaces.IHaveOnPropertyChangedMethod.
        // So we need this hack.  Notice that PostSharp can use the method from GaldaLor.Synergy.Core.Interfaces.IHaveOnPropertyChangedMethod.
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            // Forwards subscriptions to the public event, so handlers attached through the
            // interface and through the class share one list.
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }


        // All of these referenced methods are overridden in the [AutoNotifyPropertyChanged] aspect.
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The extended overloads also carry the prior value and, optionally, an alternative
        /// description.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName) { }
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue) { }
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription) { }
        /// <summary>
        /// A call made through the interface reaches these bodies, not the protected virtual ones.
        /// </summary>
        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName) { }
        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue) { }
        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription) { }

        #endregion
    }
}
