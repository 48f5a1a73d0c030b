/*
 * Keeps one signed-in user on disk between runs as a single file in the settings' data directory.
 * SaveUserToCache serializes the user to JSON, encrypts the text with Crypto.EncryptIniValue and
 * overwrites the file. GetUserFromCache reverses those steps, and DeleteCacheFile removes the
 * file. Errors caught in these methods are traced and turned into false, null or nothing instead
 * of being thrown, so callers treat null as no cached user.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common.Model;

namespace GaldaLor.Synergy.Common.Providers
{
    public class SynergyCacheProvider : IProvideUserCache
    {
        #region IProvideUserCache Members

        public string ProviderName
        {
            get { return "FileSystem"; }
        }

        /// <summary>
        /// A null user returns false without touching the file. Each save replaces the whole file,
        /// so only the last saved user is kept.
        /// </summary>
        public bool SaveUserToCache(User user)
        {
            if (user == null)
                return false;

            try
            {
                string data = JsonConvert.SerializeObject(user);
                return WriteToFileSystem("SynergyUserCache.dat", 
                    // encrypt all data before saving to local system:
                    Crypto.Instance.EncryptIniValue(data));
            }
            catch (Exception exp)
            {
                Trace(string.Format("Failure serializing user object from cache: {0}", exp));
            }

            return false;
        }

        /// <summary>
        /// Returns null when the file is absent or when reading, decrypting or deserializing
        /// throws. Each such exception is traced.
        /// </summary>
        public User GetUserFromCache()
        {
            // get our filepath, check to see if it exists
            string filePath = "SynergyUserCache.dat";
            try
            {
                // The file must exist before its text is passed to DecryptIniValue. Otherwise null
                // is returned without any decryption attempt.
                if (CacheFileExists(filePath))
                {
                    string data = Crypto.Instance.DecryptIniValue(
                        // decrypt all data from local system;
                        ReadFromFileSystem(filePath));
                    User user = JsonConvert.DeserializeObject<User>(data);
                    return user;
                }
            }
            catch (Exception exp)
            {
                Trace(string.Format("Failure deserializing user object from cache: {0}", exp));
            }

            return null;
        }

        /// <summary>
        /// A missing file is a silent no-op. A failed delete is only traced, so the old user may
        /// still be loaded on the next GetUserFromCache.
        /// </summary>
        public void DeleteCacheFile()
        {
            string filePath = "SynergyUserCache.dat";
            if (CacheFileExists(filePath))
            {
                try
                {
                  File.Delete(GetSynergyAbsoluteFilePath(filePath));
                }
                catch (Exception exp)
                {
                    Trace(string.Format("Could not delete cache file at [{0}] with exception: {1}", 
                        filePath, exp));
                }
            }
        }

        #endregion IProvideUserCache Members

        #region UtiltyMethods

        private bool WriteToFileSystem(string fileName, string data)
        {
            // compose absolute path
            string absPath = GetSynergyAbsoluteFilePath(fileName);

            try
            {
                // create filestream writer
                using (FileStream fs = new FileStream(absPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // write and cleanup
                        sw.Write(data);
                        // Closing here flushes the writer before true is reported. That way the
                        // success value follows a completed write.
                        sw.Close();
                        return true;
                    }
                }
            }
            catch (Exception exp)
            {
                Trace(string.Format("Unable to save cache file to [{0}], due to exception: {1} (Stack Trace) {2}", 
                        absPath, exp.Message, exp.StackTrace));
            }

            return false;
        }

        private string ReadFromFileSystem(string fileName)
        {
            // compose absolute path and check existence
            string absPath = GetSynergyAbsoluteFilePath(fileName);
            // The existence check is repeated here so that a direct call on a missing file returns
            // the empty string instead of throwing from FileStream.
            if (!CacheFileExists(fileName))
            {
                Trace(string.Format("Cache file at {0} did not exist", absPath));
                return string.Empty;
            }

            try
            {
                // create file stream reader
                using (FileStream fs = new FileStream(absPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        // read and return
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception exp)
            {
                Trace(string.Format("Unable to save cache file to [{0}], due to exception: {1} (Stack Trace) {2}",
                        absPath, exp.Message, exp.StackTrace));
            }

            return string.Empty;
        }

        private bool CacheFileExists(string fileName)
        {
            string absPath = GetSynergyAbsoluteFilePath(fileName);
            return File.Exists(absPath);
        }

        private string GetSynergyAbsoluteFilePath(string fileName)
        {
            // Any occurrence of the data directory text is first removed from the name, and the
            // name is then combined with that directory. For example "SynergyUserCache.dat"
            // becomes the data directory joined with "SynergyUserCache.dat".
            fileName = fileName.Replace(SynergySettings.Instance.DataDirectory, string.Empty);
            return Path.Combine(SynergySettings.Instance.DataDirectory, fileName);
        }

        #endregion UtilityMethods
        private void Trace(string data)
        {
            Tracing.Instance.Trace(data, "GaldaLor.Synergy.Common.Providers.SynergyCacheProvider", Tracing.TraceLevel.ALL);
        }
    }
}
