/*
 * Keeps the project list in memory and mirrors it to MyPortfolio.xml in the main storage area. The
 * list loads lazily on first use, or at launch through INeedInitializationAtLaunch. Every Add or
 * Remove rewrites the whole file through PersistAll. Callers see the list only through a read-only
 * wrapper, so changes reach disk only through Add and Remove. Remove also deletes each main
 * scenario file and each backup whose path contains that scenario's GUID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using GaldaLor.Synergy.MyPortfolio.Model.Saver.Util;
using GaldaLor.Synergy.Plugin.Interfaces;
using System.IO;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    [Export(typeof(IPersistProjects))]
    [Export(typeof(INeedInitializationAtLaunch))]
    public class PersistsProjectsToLocalDisk : IPersistProjects, INeedInitializationAtLaunch
    {
        private const string MyPortfolioIndexFileName = "MyPortfolio.xml";
        private ObservableCollection<Project> projects;
        /// <summary>
        /// Wraps the same collection, so it shows later Add and Remove changes.
        /// </summary>
        private ReadOnlyObservableCollection<Project> readOnlyProjects;
        private readonly IStoreNamedFiles storage;

        [ImportingConstructor]
        public PersistsProjectsToLocalDisk([Import("MyPortfolioFileStorage", typeof(IStoreNamedFiles))] IStoreNamedFiles storage)
        {
            this.storage = storage;
        }

        void INeedInitializationAtLaunch.Initialize()
        {
            InitializeAfterCreationIfNecessary();
        }

        private void InitializeAfterCreationIfNecessary()
        {
            // The ?? makes repeated calls harmless: loading happens only while the field is still
            // null.
            projects = projects ?? new ObservableCollection<Project>(LoadOrCreateInternalProjectsCollection());
            readOnlyProjects = readOnlyProjects ?? new ReadOnlyObservableCollection<Project>(projects);
        }

        private IEnumerable<Project> LoadOrCreateInternalProjectsCollection()
        {
			// A missing index file gives an empty list rather than an error; a file that exists
			// but cannot be read throws ApplicationException, with the original error as its inner
			// exception.
			if (storage.HasFileNamed(MyPortfolioIndexFileName, false))
			{
				try
				{
					using (var s = new MemoryStream(storage.LoadFromFile(MyPortfolioIndexFileName)))
					{
						return Serializer.DeserializeObjectFromStream<Project[]>(s);
					}
				}
				catch (Exception e)
				{
					throw new ApplicationException("An error occurred while loading MyPortfolio.xml.  The file contains invalid data.", e);
				}
			}
			return Enumerable.Empty<Project>();
        }

        public void Add(Project project)
        {
            ((INeedInitializationAtLaunch)this).Initialize();

            projects.Add(project);
            PersistAll();
        }

        public void Remove(Project project)
        {
            InitializeAfterCreationIfNecessary();

            foreach (var scenario in project.Scenarios)
            {
                // SingleOrDefault throws if more than one main-folder path contains the GUID.
                var scenarioFile =
                    storage.GetFileNames(false).Where(fileName => fileName.Contains(scenario.GUID)).SingleOrDefault();
                if (scenarioFile != null)
                {
                    File.Delete(scenarioFile);
                }

                var backupFiles =
                    storage.GetFileNames(true).Where(fileName => fileName.Contains(scenario.GUID));
                if (backupFiles != null)
                { 
                   // ToList collects the matching paths before any are deleted, so files are not
                   // removed while the lazy directory listing is still being read.
                   backupFiles.ToList()
                        .ForEach(file => File.Delete(file));
                }
            }

            projects.Remove(project);
            PersistAll();
        }

        public ICollection<Project> Projects
        {
            get
            {
                InitializeAfterCreationIfNecessary();
                return readOnlyProjects;
            }
        } 
        
        public void PersistAll()
        {
            InitializeAfterCreationIfNecessary();
            // The whole list is written as one Project array and replaces the file's earlier
            // contents.
            var toSave = projects.ToArray();
            var xmlBytes = Serializer.SerializeObjectToXMLBytes(toSave, null);
            storage.SaveToFile(MyPortfolioIndexFileName, xmlBytes, false);
        }
        public override string ToString()
        {
            return "My Portfolio project storage";
        }
    }
}
