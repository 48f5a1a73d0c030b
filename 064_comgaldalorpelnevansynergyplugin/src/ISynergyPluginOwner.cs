namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// The framework that hosts old-style plug-ins: it tells them where it runs and takes the data
    /// they save into MyPortfolio.
    /// </summary>
    public interface ISynergyPluginOwner
    {
        FrameworkContext getFrameworkContext();

        bool isFrameworkInDevelopmentMode();

        void copyDataToMyPortfolio(MyPortfolioDataRootNode data);

        /// <summary>
        /// Where the framework runs: the desktop modeler or the web.
        /// </summary>
        enum FrameworkContext
        {
            MODELER,
            Web
        }
    }
}
