/*
 * Maps file names to paths in a main folder and a backup folder, and reads and writes whole files
 * there. Before every access it recreates either folder if it is missing, so callers need not
 * check. File names are joined to the folder path as given. GetFileNames returns full paths, not
 * bare names.
 */
using System.Collections.Generic;
using System.IO;
namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    public class StoresNamedFilesInLocalDirectory : IStoreNamedFiles
    {
        private readonly string folderPath;
        private readonly string backupPath;

        public StoresNamedFilesInLocalDirectory(string folderPath, string backupPath)
        {
            this.folderPath = folderPath;
            this.backupPath = backupPath;
        }

        private string GetFullPath(string fileName)
        {
            VerifyDirectoriesExistsAndCreateIfDoesnt();
            return Path.Combine(folderPath, fileName);
        }

        private string GetBackUpPath(string fileName)
        {
            VerifyDirectoriesExistsAndCreateIfDoesnt();
            return Path.Combine(backupPath, fileName);
        }

        public void SaveToFile(string fileName, byte[] contents, bool isBackup)
        {
            var path = isBackup? GetBackUpPath(fileName) : GetFullPath(fileName);
			// WriteAllBytes replaces any existing file of that name.
			File.WriteAllBytes(path, contents);
        }

        public byte[] LoadFromFile(string fileName)
        {
            var path = GetFullPath(fileName);

            return File.ReadAllBytes(path);
        }

        public IEnumerable<string> GetFileNames(bool isBackup)
        {
            VerifyDirectoriesExistsAndCreateIfDoesnt();
            var path = isBackup ? backupPath : folderPath; 
            // EnumerateFiles lists only the top level of the folder and reads entries lazily as
            // the caller iterates.
            return Directory.EnumerateFiles(path);
        }
		
		public bool HasFileNamed(string fileName, bool isBackup)
		{
			var path = isBackup? GetBackUpPath(fileName) : GetFullPath(fileName);
			return File.Exists(path);
		}

        private void VerifyDirectoriesExistsAndCreateIfDoesnt()
        {
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
            if (!Directory.Exists(backupPath))
                Directory.CreateDirectory(backupPath);
        }
    }
}
