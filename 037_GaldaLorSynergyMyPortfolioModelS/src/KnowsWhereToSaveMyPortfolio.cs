/*
 * Supplies the three folder paths for the portfolio data through MEF. The backup and attachments
 * folders are subfolders of the main folder, and each getter rebuilds its path on every call.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    /// <summary>
    /// Personal maps to the user's Documents folder, so all data lives under Documents\GaldaLor
    /// Synergy.
    /// </summary>
    [Export(typeof(IKnowWhereToSaveMyPortfolio))]
    public class KnowsWhereToSaveMyPortfolio : IKnowWhereToSaveMyPortfolio
    {
        public string MyPortfolioFolderPath
        {
            get
            {
                var entryAssembly = Assembly.GetEntryAssembly();
                const string myPortfolioName = "GaldaLor Synergy";
                return Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.Personal), myPortfolioName);
            }
        }

        public string MyPortfolioBackupFolderPath
        {
            get
            {
                return Path.Combine(MyPortfolioFolderPath, "backup");
            }
        }

        public string MyPortfolioAttachmentsFolderPath
        {
            get
            {
                return Path.Combine(MyPortfolioFolderPath, "attachments");
            }
        }
    }
}
