/*
 * Static check that returns true only when the given path names an existing directory.
 */
using System.IO;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    public static class VerifiesDirectoriesExist
    {
        #region Methods

        public static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        #endregion
    }
}
