namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel
{
    using System.Windows.Controls;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// This class is an abstract class that holds the contract of the
    /// ICreateView interface (This class is not part of the actual
    /// framework but is used to attach the contract to the view model).
    /// </summary>
    [ContractClassFor(typeof(ICreateView))]
    internal abstract class ICreateViewContract : ICreateView
    {
        /// <summary>
        /// Only the signature matters here; the contract class is never used to create a real view.
        /// </summary>
        public UserControl CreateView()
        {
            // Returns null just to compile.
            return null;
        }
    }
}
