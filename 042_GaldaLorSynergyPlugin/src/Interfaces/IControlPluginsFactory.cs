namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// This class will control the recall of the following methods in the IPlugin.
    /// 
    /// All methods should return false if the operation should continue or true if the operation should be interrupted at the terminating command.
    /// WarnClosingAndGetCancellation
    /// RequestAddSystemsAndGetFailure
    /// RequestSave
    /// </summary>
    public abstract class IControlPluginsFactory : IControlPlugins
    {
        public bool WarnClosingAndGetCancellation(bool forced)
        {
            return false;
        }

        public bool RequestAddSystemsAndGetFailure(bool replacing)
        {
            return false;
        }

        public bool RequestSave()
        {
            return false;
        }
    }
}
