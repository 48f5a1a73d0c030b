/*
 * Lets an object build and return its own view control.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel
{
    public interface ICreateView
    {
        UserControl CreateView();
    }
}
