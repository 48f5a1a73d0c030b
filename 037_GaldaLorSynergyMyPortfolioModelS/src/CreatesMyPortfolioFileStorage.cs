/*
 * Builds the one named-file store that MEF exports under the contract name
 * "MyPortfolioFileStorage". The importing constructor reads the main and backup folder paths and
 * creates whichever folder is missing. It then wraps both paths in a local-directory store, which
 * every importer of that contract name receives.
 */
using System.ComponentModel.Composition;
using System.IO;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    public class CreatesMyPortfolioFileStorage
    {
        [Export("MyPortfolioFileStorage", typeof (IStoreNamedFiles))]
        public IStoreNamedFiles MyPortfolioStorage { get; private set; }
        
        [ImportingConstructor]
        public CreatesMyPortfolioFileStorage(IKnowWhereToSaveMyPortfolio whereToSaveMyPortfolio)
        {
            var folderPath = whereToSaveMyPortfolio.MyPortfolioFolderPath;
            var backupPath = whereToSaveMyPortfolio.MyPortfolioBackupFolderPath;

            CreateDirectoryIfNecessary(folderPath);
            CreateBackDirectoryIfNecessary(backupPath);

            // Both folders exist at this point, though the store checks them again before each
            // access.
            MyPortfolioStorage = new StoresNamedFilesInLocalDirectory(folderPath, backupPath);
        }

        private static void CreateDirectoryIfNecessary(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
        }

        private static void CreateBackDirectoryIfNecessary(string backupPath)
        {
            if (!Directory.Exists(backupPath))
            {
                Directory.CreateDirectory(backupPath);
            }
        }
    }
}
