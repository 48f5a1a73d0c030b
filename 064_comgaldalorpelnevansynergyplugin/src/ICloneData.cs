namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// A view that can fill itself from a copy of the data saved in MyPortfolio.
    /// </summary>
    public interface ICloneData
    {
        void cloneFromData(MyPortfolioDataRootNode data);
    }
}
