/*
 * Converts the login context held by the shared credentials singleton into the plugin framework's
 * context value, and reads the signed-in user's full name from the same instance.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    public static class FrameworkContextTools
    {
        public static Plugin.Interfaces.FrameworkContext GetFrameworkContext()
        {
            switch (Common.SynergyUserCredentials.Instance.AuthContext)
            {
                case Common.Model.InteractiveLoginResult.LoginContext.UserContext:
                    return Plugin.Interfaces.FrameworkContext.UserContext;
                case Common.Model.InteractiveLoginResult.LoginContext.AppContext:
                    return Plugin.Interfaces.FrameworkContext.AppContext;
                // Any login context other than user or app maps to NotSet.
                default:
                    return Plugin.Interfaces.FrameworkContext.NotSet;
            }
        }

        public static string GetUserName()
        {
            return Common.SynergyUserCredentials.Instance.UserInfo.FullName;
        }
    }
}
