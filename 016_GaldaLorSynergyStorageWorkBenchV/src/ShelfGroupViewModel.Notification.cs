/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives ShelfGroupViewModel when
 * PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod
 * the class declares. Written out because this build does not weave.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public partial class ShelfGroupViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>The property named by the member the expression reads, e.g. () => MyDrive.</summary>
        public void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
