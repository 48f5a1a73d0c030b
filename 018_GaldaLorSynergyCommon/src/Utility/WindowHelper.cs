/*
 * Walks the logical Parent chain to the nearest enclosing Window, skipping the element itself;
 * returns null if the chain ends or reaches a non-FrameworkElement first.
 */
using System.Windows;

namespace GaldaLor.Synergy.Common.Utility
{
    public static class WindowHelper
    {
        public static Window FindParentWindow(FrameworkElement element)
        {
            Window window = null;

            while (element != null && window == null)
            {
                // Get next parent 
                element = element.Parent as FrameworkElement;

                // Check if window type 
                window = element as Window;
            }

            return window;
        }
    }
}
