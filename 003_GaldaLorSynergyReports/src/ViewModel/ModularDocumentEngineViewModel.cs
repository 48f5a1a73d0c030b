/*
 * Lets the user build a modular document from template modules. Module and preset definitions come
 * from embedded XML resources and are matched against language folders under a DocumentModules
 * directory beside the assembly; any .doc files found there that the XML does not list are added
 * as well. Reading DocumentModules rebuilds the documentModules cache, then reapplies the selected
 * preset, which fills DocumentMembers only from that cache. The move commands shift documents
 * between the available modules and the ordered DocumentMembers list, and GenerateDocument passes
 * that order to NewDocumentEngine. Cluster-mode-only and E-Series-only scenarios narrow the
 * presets and modules by their Mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Reports.DocumentGenerator;
using GaldaLor.Synergy.Reports.Model;

namespace GaldaLor.Synergy.Reports.ViewModel
{
	[AutoNotifyPropertyChanged]
	public partial class ModularDocumentEngineViewModel
	{
		#region Private Fields

		private ScenarioModel model;
		private Project project;
		private ScenarioMetadata scenario;
		/// <summary>
		/// Parsed from the embedded Modules resource: each child of the Modules element gives a
		/// module ID, Name and Mode and a Documents list. It is also handed to NewDocumentEngine.
		/// </summary>
		private XmlDocument documentList;
		private XmlDocument presetList;
		private DocumentMember selectedDocument;
		private DocumentPreset selectedPreset;
		/// <summary>
		/// Holds the item picked in the available list. Picking a module instead of a document
		/// stores null.
		/// </summary>
		private object selectedDocumentModule;
		/// <summary>
		/// Cache rebuilt on every read of DocumentModules. RefreshPresetTemplates and MoveItemsLeft
		/// resolve documents against whatever it holds at that moment.
		/// </summary>
		private ObservableCollection<DocumentModule> documentModules;

		#endregion

		#region Constructor

		public ModularDocumentEngineViewModel(ScenarioModel model, Project project, ScenarioMetadata scenario)
		{
			this.model = model;
			this.project = project;
			this.scenario = scenario;

			this.documentList = new XmlDocument();
			this.documentList.LoadXml(Synergy.Reports.Properties.Resource.Modules);

			this.presetList = new XmlDocument();
			this.presetList.LoadXml(Synergy.Reports.Properties.Resource.Presets);

			// DocumentMembers must exist before CanGenerateDocument reads its Count. Because the
			// list starts empty, the view model starts with IsValid false and an error message.
			this.documentModules = new ObservableCollection<DocumentModule>();
			this.DocumentMembers = new ObservableCollection<DocumentMember>();
			this.AttachCommands();
			this.CanGenerateDocument();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The getter also sets SelectedLanguage, to the saved setting or else to the first folder
		/// name. ElementAt(0) throws when there is no saved language and no language folder.
		/// </summary>
		public IEnumerable<string> Languages
		{
			get
			{
				// Sets default Language
				var languageDirectories = new DirectoryInfo(this.GetModuleDirectory).GetDirectories().Select(dir => dir.Name);
				var currentBestPracticesLanguage = SynergySettings.Instance.GetValue("ModularDocument", "Language", null);

				this.SelectedLanguage = string.IsNullOrEmpty(currentBestPracticesLanguage) ? languageDirectories.ElementAt(0) : currentBestPracticesLanguage;

				return languageDirectories;
			}
		}

		public IEnumerable<DocumentPreset> DocumentPresets
		{
			get
			{
				var result = new List<DocumentPreset>();

				foreach (XmlNode presetNode in this.presetList.SelectSingleNode("Presets").ChildNodes)
				{
					var preset = new DocumentPreset
					{
						ID = XmlUtil.GetChildElementText(presetNode, "ID"),
						Name = XmlUtil.GetChildElementText(presetNode, "Name"),
						Mode = XmlUtil.GetChildElementText(presetNode, "Mode")
					};

					foreach (XmlNode presetMember in presetNode.SelectSingleNode("Members").ChildNodes)
					{
						var member = new PresetMember
						{
							ModuleID = XmlUtil.GetElementAttribute(presetMember, "ModuleID"),
							DocumentID = XmlUtil.GetElementAttribute(presetMember, "DocumentID")
						};
						preset.Members.Add(member);
					}
					result.Add(preset);
				}

				// Reading the presets also sets SelectedPreset, which rebuilds DocumentMembers.
				// The first preset is selected, then replaced by the first Mixed preset in a
				// cluster-mode-only scenario. With no presets, ElementAt(0) throws.
				this.SelectedPreset = result.ElementAt(0);

				if (this.ScenarioHasClusterModeOnly)
				{
					// If no Mixed preset exists, the first preset stays selected, yet an empty
					// list is returned.
					this.SelectedPreset = result.Where(preset => preset.Mode.Equals("Mixed")).FirstOrDefault() ?? this.SelectedPreset;

					return result.Where(preset => preset.Mode.Equals("Mixed"));
				}

				if (this.ScenarioHasESeriesOnly)
				{
					// The cluster check runs first, so this branch is reached only when it was
					// false. ElementAt(0) throws if no ESeries preset exists.
					this.SelectedPreset = result.Where(preset => preset.Mode.Equals("ESeries")).ElementAt(0);

					return result.Where(preset => preset.Mode.Equals("ESeries"));
				}

				// In every other scenario, presets whose Mode is ESeries are hidden.
				return result.Where(preset => !preset.Mode.Equals("ESeries"));
			}
		}

		public ObservableCollection<DocumentModule> DocumentModules
		{
			get
			{
				// This logic is to automatically generate the Modules and Documents from Directories.
				this.documentModules.Clear();

				var languageDir = new DirectoryInfo(Path.Combine(this.GetModuleDirectory, this.GetLanguage));

				var allRootSubFolders = from subDirectory in languageDir.GetDirectories() select subDirectory.Name;
				// Collects folder names at two levels: for en\Intro\Appendix, "Intro" and
				// "Appendix" are both gathered. An XML module is kept only when its Name equals
				// one of these names.
				var allSubFolders = from subDirectory in (from dir in languageDir.GetDirectories() select dir.GetDirectories()).SelectMany(x => x) select subDirectory.Name;

				var allLanguageSubFolders = allRootSubFolders.Concat(allSubFolders).Distinct();
				
				foreach (XmlNode moduleNode in this.documentList.SelectSingleNode("Modules").ChildNodes)
				{
					if (allLanguageSubFolders.Contains(XmlUtil.GetChildElementText(moduleNode, "Name")))
					{
						var documentModule = new DocumentModule
						{
							ID = XmlUtil.GetChildElementText(moduleNode, "ID"),
							Name = XmlUtil.GetChildElementText(moduleNode, "Name"),
							Mode = XmlUtil.GetChildElementText(moduleNode, "Mode")
						};

						foreach (XmlNode childNode in moduleNode.SelectSingleNode("Documents").ChildNodes)
						{
							string documentModuleId = XmlUtil.GetElementAttribute(childNode, "ID");

							var member = new DocumentMember
							{
								ModuleID = documentModule.ID,
								ID = documentModuleId,
								Name = XmlUtil.GetElementAttribute(childNode, "Name"),
								Type = XmlUtil.GetElementAttribute(childNode, "Type")
							};
							documentModule.Documents.Add(member);
						}
						this.documentModules.Add(documentModule);
					}
				}

				// Read other .doc files in Document Modules that weren't included in Resource.xml and add them to the UI
				this.ReadAvailableDocModules();

				// Refreshes list if preset has been used
				this.RefreshPresetTemplates();

				if (this.ScenarioHasClusterModeOnly)
				{
					// The filtered cases return new collections, while the unfiltered case returns
					// the cache itself.
					return new ObservableCollection<DocumentModule>(this.documentModules.Where(module => module.Mode.Equals("All") || module.Mode.Equals("Mixed")));
				}

				if (this.ScenarioHasESeriesOnly)
				{
					return new ObservableCollection<DocumentModule>(this.documentModules.Where(module => module.Mode.Equals("All") || module.Mode.Equals("ESeries")));
				}

				return this.documentModules;
			}
		}

		/// <summary>
		/// Ordered list of documents that GenerateDocument passes on.
		/// </summary>
		public ObservableCollection<DocumentMember> DocumentMembers { get; private set; }

		[AlsoNotifyForDerivedProperties("DocumentModules")]
		public string SelectedLanguage { get; set; }

		[AlsoNotifyForDerivedProperties("CanItemMoveLeft", "CanItemMoveUp", "CanItemMoveDown")]
		public DocumentMember SelectedDocument
		{
			get
			{
				return this.selectedDocument;
			}
			// Validity is recalculated on each assignment, including the null assignment made when
			// a preset yields no documents.
			set
			{
				this.selectedDocument = value;
				this.CanGenerateDocument();
			}
		}

		[AlsoNotifyForDerivedProperties("CanItemMoveRight")]
		public object SelectedDocumentModule
		{
			get
			{
				return this.selectedDocumentModule;
			}
			set
			{
				// Storing null for a module keeps CanItemMoveRight false, so only single documents
				// can be moved right.
				this.selectedDocumentModule = value is DocumentModule
					? null
					: value;

				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CanItemMoveRight");
			}
		}

		public DocumentPreset SelectedPreset
		{
			get
			{
				return this.selectedPreset;
			}
			set
			{
				this.selectedPreset = value;
				this.RefreshPresetTemplates();
			}
		}

		public bool IsSorted { get; set; }

		public bool CanItemMoveRight
		{
			get
			{
				if (this.selectedDocumentModule != null)
				{
					var document = this.selectedDocumentModule as DocumentMember;
					// Duplicates are blocked by the ID and ModuleID pair, not by reference.
					// Document "10" of module "3" is blocked only while that exact pair is
					// present.
					return this.DocumentMembers.Where(doc => doc.ID == document.ID && doc.ModuleID == document.ModuleID).Count() == 0;
				}

				return false;
			}
		}

		public bool CanItemMoveLeft
		{
			get
			{
				return this.selectedDocument != null;
			}
		}

		public bool CanItemMoveUp
		{
			get
			{
				// The index must be above 0, so the first entry cannot move up.
				return this.selectedDocument != null && this.DocumentMembers.IndexOf(this.selectedDocument) > 0;
			}
		}

		public bool CanItemMoveDown
		{
			get
			{
				// With 3 members and the selection at index 2, 3 > 3 is false, so the last entry
				// cannot move down.
				return this.selectedDocument != null && this.DocumentMembers.Count > this.DocumentMembers.IndexOf(this.selectedDocument) + 1;
			}
		}

		public string Error { get; private set; }

		public bool IsValid { get; private set; }

		#endregion

		#region Commands

		public ComposableCommand GenerateDocumentCommand { get; private set; }

		public ComposableCommand MakeDefaultCommand { get; private set; }

		public ComposableCommand MoveItemsRightCommmand { get; private set; }

		public ComposableCommand MoveItemsLeftCommmand { get; private set; }

		public ComposableCommand MoveItemsUpCommmand { get; private set; }

		public ComposableCommand MoveItemsDownCommmand { get; private set; }

		#endregion

		#region Private Methods
		private void AttachCommands()
		{
			this.GenerateDocumentCommand = new ComposableCommand(this.GenerateDocument);
			this.MakeDefaultCommand = new ComposableCommand(this.MakeDefault);
			this.MoveItemsRightCommmand = new ComposableCommand(this.MoveItemsRight);
			this.MoveItemsLeftCommmand = new ComposableCommand(this.MoveItemsLeft);
			this.MoveItemsUpCommmand = new ComposableCommand(this.MoveItemsUp);
			this.MoveItemsDownCommmand = new ComposableCommand(this.MoveItemsDown);
		}

		private void GenerateDocument()
		{
			// Passes DocumentMembers in its current order, together with the parsed module XML and
			// the IsSorted flag.
			var document = new NewDocumentEngine(this.model, this.project, this.scenario, this.SelectedLanguage, this.IsSorted, this.documentList);
			document.OpenAndPopulateTemplate(this.DocumentMembers);
		}

		private void MakeDefault()
		{
			// Save Language setting
			SynergySettings.Instance.SetValue("ModularDocument", "Language", this.SelectedLanguage);
		}

		private void MoveItemsRight()
		{
			var document = this.selectedDocumentModule as DocumentMember;
			// Adds a copy rather than the instance from the available list. Assigning
			// SelectedDocument runs CanGenerateDocument before the Add, so the call at the end of
			// this method re-evaluates validity once the list has grown.
			this.SelectedDocument = new DocumentMember
			{
				ID = document.ID,
				ModuleID = document.ModuleID,
				Name = document.Name,
				Type = document.Type
			};
			this.DocumentMembers.Add(this.selectedDocument);
			// Clearing the selection turns CanItemMoveRight off until another document is picked.
			this.SelectedDocumentModule = null;
			((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CanItemMoveLeft");
			((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CanItemMoveUp");
			((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CanItemMoveDown");
			this.CanGenerateDocument();
		}

		private void MoveItemsLeft()
		{
			string selectedDocumentId = this.selectedDocument.ID;
			// The module is looked up before the removal, while selectedDocument is still
			// available.
			var selectedModule = this.documentModules.Where(module => module.ID == this.selectedDocument.ModuleID).FirstOrDefault();

			this.DocumentMembers.Remove(this.selectedDocument);

			if (selectedModule != null)
			{
				// Reselects the matching document in the available list so it can be moved back
				// right. If the module is no longer in the cache, nothing is reselected.
				this.SelectedDocumentModule = selectedModule.Documents.Where(document => document.ID == selectedDocumentId).FirstOrDefault();
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CanItemMoveRight");
			}
			this.CanGenerateDocument();
		}

		private void MoveItemsUp()
		{
			// Swaps selected Document with document higher in order
            int selectedDocumentIndex = this.DocumentMembers.IndexOf(this.selectedDocument);
            // Relies on CanItemMoveUp guaranteeing an index above 0. The selection is then set to
            // whatever now sits at index-1, so moving index 2 selects index 1.
            DocumentMember documentToSwap = this.DocumentMembers.ElementAt(selectedDocumentIndex - 1);

            this.DocumentMembers.Swap(this.selectedDocument, documentToSwap);
            this.SelectedDocument = this.DocumentMembers.ElementAt(selectedDocumentIndex - 1);
		}

		private void MoveItemsDown()
		{
			// Swaps selected Document with document lower in order
            int selectedDocumentIndex = this.DocumentMembers.IndexOf(this.selectedDocument);
			// Relies on CanItemMoveDown guaranteeing that a following entry exists.
			DocumentMember documentToSwap = this.DocumentMembers.ElementAt(selectedDocumentIndex + 1);

			this.DocumentMembers.Swap(this.selectedDocument, documentToSwap);
			this.SelectedDocument = this.DocumentMembers.ElementAt(selectedDocumentIndex + 1);
		}

		private void CanGenerateDocument()
		{
			// Reset first, so a list that is no longer empty clears an earlier error.
			this.Error = string.Empty;
			this.IsValid = true;

			if (this.DocumentMembers.Count == 0)
			{
				this.Error = "No modules available to generate the document.";
				this.IsValid = false;
			}
		}

		private bool ScenarioHasClusterModeOnly
		{
			get
			{
				// All returns true on an empty sequence. With no storage systems at all, the
				// result depends only on whether any cluster has storage systems.
				if (this.model.StorageSystems.All(system => system.IsCMode))
				{
					return this.model.Clusters.SelectMany(c => c.StorageSystems).Any();
				}

				return false;
			}
		}

		private bool ScenarioHasESeriesOnly
		{
			get
			{
				// The Any guard is needed because All on an empty sequence is true, which would
				// wrongly report an E-Series-only scenario.
				if (this.model.StorageSystems.Any())
				{
					return this.model.StorageSystems.All(system => system.IsESeries());
				}

				return false;
			}
		}

		private void RefreshPresetTemplates()
		{
			// Adds DocumentMembers to the ViewModel based on the Preset selected.
			this.DocumentMembers.Clear();
			// Preset members whose module and document pair is not in the cache are skipped
			// without notice. Members that are found are added as the same instances held in the
			// cache. Before DocumentModules has been read, the cache is empty and nothing is
			// added.
			this.SelectedPreset.Members.ToList().ForEach(
				member =>
				{
					var item = this.documentModules.SelectMany(module => module.Documents).Where(doc => doc.ModuleID.Equals(member.ModuleID) && doc.ID.Equals(member.DocumentID)).FirstOrDefault();
					if (item != null)
					{
						this.DocumentMembers.Add(item);
					}

				});
			// Selects the first member, or null when the preset resolved to nothing.
			this.SelectedDocument = this.DocumentMembers.ElementAtOrDefault(0);
		}

		private void ReadAvailableDocModules()
		{
			// Since this doesn't rely on the Config File there needs to be some magic
			string[] files = { };

			var fileList = Path.Combine(this.GetModuleDirectory, this.GetLanguage);
			// Searches all subfolders of the language folder. On Windows, the "*.doc" pattern also
			// matches .docx files, whose type then becomes "docx".
			files = Directory.GetFiles(fileList, "*.doc", SearchOption.AllDirectories);

			// This query is deferred, so it sees modules and documents added by earlier iterations
			// of the loop below. A later file with the same base name is therefore skipped, and
			// document IDs keep increasing.
			var documents = this.documentModules.SelectMany(dm => dm.Documents);

			foreach (var file in files)
			{
				var path = file.Split('\\');
				// The name is everything before the last dot and the type is the extension, so
				// "a.b.doc" gives the name "a.b" and the type "doc".
				var fileNameArr = new[] { Path.GetFileNameWithoutExtension(path[path.Length - 1]), Path.GetExtension(path[path.Length - 1]).TrimStart('.') };
				// The module is the file's immediate parent folder: ...\en\Intro\Notes.doc gives
				// the module "Intro", the name "Notes" and the type "doc". Splitting on a
				// backslash assumes Windows path separators.
				var mydir = path[path.Length - 2];

				// A file is skipped when any known document name equals its base name, in any
				// module.
				if (!documents.Any(doc => doc.Name.Equals(fileNameArr[0])))
				{
					DocumentModule documentModule = null;

					if (documentModules.Any(dm => dm.Name.Equals(mydir)))
					{
						documentModule = documentModules.Where(dm => dm.Name.Equals(mydir)).FirstOrDefault();
					}
					else
					{
						// Module IDs must parse as integers, or int.Parse throws. The ordering is
						// numeric, so the new module gets one more than the highest ID.
						var id = this.documentModules.Any() ? int.Parse(this.documentModules.OrderBy(dm => int.Parse(dm.ID)).LastOrDefault().ID) + 1 : 10;
						documentModule = new DocumentModule
						{
							ID = id.ToString(),
							Name = mydir,
							Mode = "Mixed"
						};

						this.documentModules.Add(documentModule);
					}

					// One more than the highest numeric document ID in the module, or 10 if the
					// module has no documents. IDs 10, 12 and 9 give 13.
					var docId = documents.Any(doc => doc.ModuleID == documentModule.ID) ? int.Parse(documents.Where(doc => doc.ModuleID == documentModule.ID).OrderBy(dm => int.Parse(dm.ID)).LastOrDefault().ID) + 1 : 10;

					var member = new DocumentMember()
					{
						ModuleID = documentModule.ID,
						ID = docId.ToString(),
						Name = fileNameArr[0],
						Type = fileNameArr[1]
					};
					documentModule.Documents.Add(member);
				}
			}
		}
		#endregion

		#region Utility Methods
		private string GetModuleDirectory
		{
			get
			{
				// The DocumentModules folder beside the assembly, whose location comes from
				// EscapedCodeBase converted to a local path.
				return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(this.GetType().Assembly.EscapedCodeBase).LocalPath), "DocumentModules");
			}
		}

		private string GetLanguage
		{
			get
			{
				// Sets default Language
				var languageDirectories = new DirectoryInfo(this.GetModuleDirectory).GetDirectories().Select(dir => dir.Name);
				var currentBestPracticesLanguage = SynergySettings.Instance.GetValue("ModularDocument", "Language", null);

				// Precedence is SelectedLanguage, then the saved setting, then the first folder
				// name, and null if there are none. Because ?? skips only null, an empty saved
				// setting is used as is here, unlike in Languages.
				return this.SelectedLanguage ?? currentBestPracticesLanguage ?? languageDirectories.ElementAtOrDefault(0);
			}
		}
		#endregion
	}
}
