namespace GaldaLor.Synergy.Core.Interfaces
{
    /// <summary>
    /// A type that raises PropertyChanged with the property's value before the change.
    /// </summary>
    public interface IHaveOnExtendedPropertyChangedMethod
    {
        void OnExtendedPropertyChanged(string propertyName, object originalValue);

        void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription);
    }
}
