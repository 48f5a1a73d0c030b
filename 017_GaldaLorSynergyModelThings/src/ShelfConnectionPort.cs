using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using System;
using GaldaLor.Synergy.Data;
using Microsoft.CSharp.RuntimeBinder;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Deprecated. Unused.
    /// </summary>
    [Obsolete("Use the more normal port objects that live in cards, please.")]
    [Serializable]
    public class ShelfConnectionPort : BelongsToScenario
    {
                /// <summary>
        /// The type of connections expected from this shelf to the Controller. 
        /// </summary>  
        [AutoNotifyProperty]
 public ShelfConnectionType ConnectionType { get; set; }
            /// <summary>
        /// The Controller to which this port is connected. 
        /// </summary>  
        [AutoNotifyProperty]
 public Controller Controller { get; set; }
            /// <summary>
        /// The <see cref="Shelf"/> to which this port is connected. 
        /// </summary>  
        [AutoNotifyProperty]
 public Shelf ConnectedShelf { get; set; }
    }
}
