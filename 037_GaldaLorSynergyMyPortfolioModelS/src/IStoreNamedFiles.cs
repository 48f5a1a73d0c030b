/*
 * Declares a flat store of named files with a main area and a backup area, chosen on each call by
 * isBackup. Loading takes no such flag, so a caller cannot direct a read to the backup area.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    [ContractClass(typeof (IStoreNamedFilesContract))]
    public interface IStoreNamedFiles
    {
        void SaveToFile(string fileName, byte[] contents, bool isBackup);
        /// <summary>
        /// Has no isBackup flag; the local-directory implementation reads only from the main
        /// folder.
        /// </summary>
        byte[] LoadFromFile(string fileName);
        IEnumerable<string> GetFileNames(bool isBackup);
        /// <summary>
        /// Reports whether a file with exactly this name exists in the chosen area.
        /// </summary>
        bool HasFileNamed(string fileName, bool isBackup);
    }

    [ExcludeFromCodeCoverage]
    [ContractClassFor(typeof (IStoreNamedFiles))]
    abstract class IStoreNamedFilesContract : IStoreNamedFiles
    {
        #region IStoreNamedFiles Members

        public void SaveToFile(string fileName, byte[] contents, bool isBackup)
        {
        }

        public byte[] LoadFromFile(string fileName)
        {
            return default(byte[]);
        }

        public IEnumerable<string> GetFileNames(bool isBackup)
        {
            return default(IEnumerable<string>);
        }

        public bool HasFileNamed(string fileName, bool isBackup)
        {
            //necessary for constraint to resolve correctly.
            Contract.Ensures(Contract.Result<bool>() == true || Contract.Result<bool>() == false);
            return true;
        }

        #endregion
    }
}
