namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    /// <summary>
    /// Provides services that allow an implementing class to know where 
    /// MyPortfolio files are stored. This includes scenarios, backup scenarios 
    /// and all other files.
    /// </summary>
    public interface IKnowWhereToSaveMyPortfolio
    {
        #region Properties

        /// <summary>
        /// Gets the path of the directory where My Portfolio files are stored
        /// </summary>
        string MyPortfolioFolderPath { get; }

        /// <summary>
        /// Gets the path of the directory where My Portfolio backup files are stored
        /// </summary>
        string MyPortfolioBackupFolderPath { get; }

        /// <summary>
        /// Gets the path of the directory where attachment files are stored
        /// </summary>
        string MyPortfolioAttachmentsFolderPath { get; }

        #endregion
    }
}
