/*
 * Loads, creates and saves scenario models as files in the shared store. The main file is named
 * {guid}.scn, and backups carry a timestamp: {guid}.scn.yyyyMMdd.HHmmss.scb. Each ModelAndSaver
 * gets a closure that serializes its backing storage. The closure picks the main or backup name
 * from IsBackup at the moment of saving, so setting that flag around a Save redirects it.
 * GetOldestBackupFile supports pruning and reports a file only when more than five match.
 */
using System;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using System.ComponentModel.Composition;
using System.Linq;
using System.IO;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    [Export(typeof (IPersistScenarios))]
    public class PersistsScenariosToLocalDisk : IPersistScenarios
    {
        private readonly IStoreNamedFiles storage;

        [ImportingConstructor]
        public PersistsScenariosToLocalDisk([Import("MyPortfolioFileStorage", typeof (IStoreNamedFiles))] IStoreNamedFiles storage)
        {
            this.storage = storage;
        }

        public ModelAndSaver LoadScenario(Guid identifier)
        {
            var fileName = GetFileName(identifier);
			
			var backingStorage = new SimpleStorageForModels();
            // A scenario with no file loads as an empty model that keeps the requested identifier.
            if (CheckFileExists(fileName))
			{
				var fileBytes = storage.LoadFromFile(fileName);	
				backingStorage.DeserializeBackingStorage(fileBytes, new ScenarioModelSerializationBinder());
			}
            var model = new ScenarioModel(backingStorage) { Identifier = identifier };
            return BuildModelAndSaver(backingStorage, model);
        }

        private static string GetFileName(Guid identifier)
        {
            return string.Format("{0}.scn", identifier.ToString());
        }

        private static string GetBackFileName(Guid identifier)
        {
            // The name adds the date and then the time, so backups of one scenario differ only by
            // the second they were made. Two saves within the same second get the same name, and
            // the later one overwrites the earlier.
            return string.Format("{0}.{1}.scb", GetFileName(identifier), FormatDateTime);
        }

        private static string FormatDateTime
        {
            get
            {
                var date = DateTime.Now.ToString("yyyyMMdd");
                var time = DateTime.Now.ToString("HHmmss");
                return string.Format("{0}.{1}", date, time);
            }
        }

        private bool CheckFileExists(string fileName)
        {
            var files = storage.GetFileNames(false);
            // Substring match on full paths in the main folder, where LoadFromFile reads.
            var file = files.FirstOrDefault(f => f.Contains(fileName));
            return file != null;
        }

        public string GetOldestBackupFile(Guid identifier)
        {
            var files = storage.GetFileNames(IsBackup).Where(fileName => fileName.Contains(identifier.ToString()));
            // With six matches the oldest by last write time is returned, so the caller keeps
            // five. With five or fewer, the empty string means there is nothing to delete.
            if (files != null && files.Count() > 5)
            {
                return files.OrderBy(file => File.GetLastWriteTime(file)).First();
            }
            return String.Empty;
        }

        public ModelAndSaver CreateBlankScenario()
        {
            var storage = new SimpleStorageForModels();
            var model = new ScenarioModel(storage);
            return BuildModelAndSaver(storage, model);
        }

        public bool IsBackup { get; set; }

        private ModelAndSaver BuildModelAndSaver(SimpleStorageForModels storage, ScenarioModel model)
        {
            Action<Guid> savingAction = identifier =>
            {
                var serialized = storage.SerializeBackingStorage();
                // The name comes from the model's Identifier at save time, not from the argument
                // passed to Save.
                var fileName = IsBackup? GetBackFileName(model.Identifier) : GetFileName(model.Identifier);
                this.storage.SaveToFile(fileName, serialized, IsBackup);
            };
            var saver = new ComposableSaveController(savingAction);
            return new ModelAndSaver(model, saver, storage);
        }
    }
}
