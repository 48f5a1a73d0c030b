using System;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    ///     Specifies the attachment of a physical port.
    /// </summary>
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class Cable : BelongsToScenario
    {
        /// <summary>
        ///     The physical port of the head.
        /// </summary>
        public PhysicalPortBase Head
        {
            get;
            set;
        }

        /// <summary>
        ///    The physical port of the tail.
        /// </summary>
        public PhysicalPortBase Tail
        {
            get;
            set;
        }
    }
}
