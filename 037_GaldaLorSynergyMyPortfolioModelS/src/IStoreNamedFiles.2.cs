using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    /// <summary>
    /// Defines the set of services for storage and retrieval of named files.
    /// </summary>
    public interface IStoreNamedFiles
    {
        #region Methods

        /// <summary>
        /// Stores the content of a file
        /// </summary>
        /// <param name="fileName">identifier of the file to be stored.</param>
        /// <param name="contents">content of the file.</param>
        /// <param name="isBackup">True indicates that the file to store is a backup</param>
        void SaveToFile(string fileName, byte[] contents, bool isBackup);

        /// <summary>
        /// Loads a named file from storage
        /// </summary>
        /// <param name="fileName">name of the file in storage</param>
        /// <returns>contents of the file.</returns>
        byte[] LoadFromFile(string fileName);

        /// <summary>
        /// Gets a collection of file names from storage
        /// </summary>
        /// <param name="isBackup">True indicates that the specified file is a backup</param>
        /// <returns>collection of file identifiers</returns>
        IEnumerable<String> GetFileNames(bool isBackup);

        /// <summary>
        /// Queries the availability of a specific file in the storage medium
        /// </summary>
        /// <param name="fileName">file identifier</param>
        /// <param name="isBackup">True indicates that the specified file is a backup</param>
        /// <returns>True if file is present in storage</returns>
        bool HasFileNamed(string fileName, bool isBackup);

        #endregion                                          
    }
}
