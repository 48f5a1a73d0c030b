using System;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    /// <summary>
    /// If a class can control saving, it implements this interface
    /// </summary>
    public interface IControlSaving
    {
        #region Methods

        /// <summary>
        /// Saves the item identified by the given GUID.
        /// </summary>
        void Save(Guid identifier);

        #endregion
    }
}
