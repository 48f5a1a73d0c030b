using System.Collections.Generic;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// This utility class is used to hold drar-drop data.
    /// </summary>
    public class DragDropParameter
    {
        /// <summary>
        /// Gets or sets the items source.
        /// </summary>
        /// <value>The items source.</value>
        public System.Collections.IEnumerable ItemsSource { get; set; }

        /// <summary>
        /// Gets or sets the dragged item.
        /// </summary>
        /// <value>The dragged item.</value>
        public object DraggedItem { get; set; }

        /// <summary>
        /// Gets or sets the dropped item.
        /// </summary>
        /// <value>The dropped item.</value>
        public object DroppedItem { get; set; }

        /// <summary>
        /// Gets or sets the drag status.
        /// </summary>
        /// <value>The drag status.</value>
        public Telerik.Windows.Controls.DragDrop.DragStatus DragStatus { get; set; }
    }
}
