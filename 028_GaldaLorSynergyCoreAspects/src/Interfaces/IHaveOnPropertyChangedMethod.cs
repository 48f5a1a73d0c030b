namespace GaldaLor.Synergy.Core.Interfaces
{
    /// <summary>
    /// A type that raises PropertyChanged for a named property on request.
    /// </summary>
    public interface IHaveOnPropertyChangedMethod
    {
        void OnPropertyChanged(string propertyName);
    }
}
