using System;
using System.Threading;
using System.IO;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    /// <summary>
    /// Runs a background loop that, every five minutes, saves the open scenario as a timestamped
    /// backup and then trims the oldest backup.
    /// </summary>
    public class AutoSaveBackupFile
    {
        private Thread thread;
        private object locker = new object();
        private bool execute = true;
        private const int BackupTimeInerval = 5; //5 minutes

        public void StartAutoSave(IPersistScenarios persistsScenario, ModelAndSaver modelAndSaver)
        {
            thread = new Thread(() =>
            {
                AutoSaveThread(persistsScenario, modelAndSaver);
            });
            // A background thread does not keep the process alive, so it ends when the last
            // foreground thread exits.
            thread.IsBackground = true; // kills the thread.
            thread.Start();
        }
 
        private void AutoSaveThread(IPersistScenarios persistsScenario, ModelAndSaver modelAndSaver)
        {
            while(execute)
            {
                // The first backup is written only after a full interval; 1000*60*5 = 300000 ms.
                Thread.Sleep(1000*60*BackupTimeInerval);
                lock (locker)
                {
                    if (execute)
                    {
                        CreateNewBackupFileAndDeleteOldestBackup(persistsScenario, modelAndSaver);
                    }
                }
            }
        }

        private void CreateNewBackupFileAndDeleteOldestBackup(IPersistScenarios persistsScenario, ModelAndSaver modelAndSaver)
        {
        	// The flag is set on the shared persister only for this save and the backup lookup,
        	// and reset afterwards, so later saves through it go to the main scenario file.
        	persistsScenario.IsBackup = true;
            try
            {
                modelAndSaver.Saver.Save(modelAndSaver.Model.Identifier);

                // An empty name means five or fewer backups exist, so nothing is deleted.
                string fileName = persistsScenario.GetOldestBackupFile(modelAndSaver.Model.Identifier);
                if (!String.IsNullOrEmpty(fileName))
                {
                     File.Delete(fileName);
                }
            }
            finally
            {
                persistsScenario.IsBackup = false;
            }
        }

        /// <summary>
        /// Abort interrupts the sleep at once, but waits for a backup being written to finish; any
        /// exception from it, or from a null thread when auto-save never started, is swallowed.
        /// </summary>
        public void CloseAutoSave()
        {
            try
            {
                lock (locker)
                {
                    execute = false;
                    thread.Abort();
                }
            }
            catch {}
        }
    }
}
