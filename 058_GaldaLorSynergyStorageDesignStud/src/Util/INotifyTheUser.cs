using GaldaLor.Synergy.Model.Validation;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Used to implement a callback method in the View.
    /// </summary>
    public interface INotifyTheUser
    {
        /// <summary>
        /// format and args follow string.Format rules.
        /// </summary>
        void NotifyUser(Message.Level level, string format, params object[] args);
    }
}
