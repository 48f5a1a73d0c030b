using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Aspose.Words;
using Aspose.Words.Saving;
using Aspose.Words.Tables;

using GaldaLor.Synergy.Data;

using GaldaLor.Synergy.CommonMath;

using GaldaLor.Synergy.Model.Things;

using com.galdalor.pelnevan.synergy.plugin.util.aspose;

using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;

namespace GaldaLor.Synergy.QuickPlatformSelector.Reports
{
	/// <summary> Class for generating an ASPOSE word document from information
	///   passed to its constructor.  An instance of this class must be 
	///   associated with a template for a word document.
	/// </summary>
	public class EngineWordExporter
	{
		/// <summary> Dictionary from option LicenseIdentifiers to template
		///   field names.  Instantiated in the static constructor. 
		/// </summary>
		static Dictionary<string, string> licenseFieldMap;

		/// <summary>  Static constructor.  Initializes the licenseFieldMap.
		/// </summary>
		static EngineWordExporter ()
		{
			// Keys are the LicenseIdentifier values of the wizard's license options. CopyLicenses
			// indexes this map directly, so an identifier with no entry here throws
			// KeyNotFoundException while the report is being built.
			licenseFieldMap = new Dictionary<string, string>();
			licenseFieldMap ["nfs"]	 = "_License_NFS";
			licenseFieldMap ["cifs"]	 = "_License_CIFS";
			licenseFieldMap ["fcp"]	 = "_License_FCP";
			licenseFieldMap ["iscsi"]	 = "_License_ISCSI";
			licenseFieldMap ["fcoe"]	 = "_License_FCoE";
			licenseFieldMap ["snapmirror"]	 = "_License_SnapMirror";
			licenseFieldMap ["snapmirror_sync"]	 = "_License_SyncSnapMirror";
			licenseFieldMap ["sv_ontap_pri"]	 = "_License_SnapVaultPrimary";
			licenseFieldMap ["sv_ontap_sec"]	 = "_License_SnapVaultSecondary";
			licenseFieldMap ["syncmirror_local"]	 = "_License_SyncMirror";
			licenseFieldMap ["multistore"]	 = "_License_MultiStore";
			licenseFieldMap ["snaplock"]	 = "_License_SnapLockCompliance";
			licenseFieldMap ["snaplock_enterprise"]	 = "_License_SnapLockEnterprise";
		}
		/// <summary> Construct an instance associated with the given template
		///   that reports on the inputs and results held by the gatherer.
		/// </summary>
		/// <param name="gatherer">The source of the inputs and results
		///   to put into the document.</param>
		/// <param name="templateFileName">The file name of the template,
		///   relative to the DocumentTemplates folder beside the assembly.</param>
		public EngineWordExporter (
			IGatheredEverything gatherer,
			string templateFileName)
		{
			GatheredEverything = gatherer;
			GatheredInputs = gatherer.Inputs;
			GatheredResults = gatherer.Results;
			TemplateFileName = GetFullTemplatePath(templateFileName);
		}

		private string GetFullTemplatePath(string filename)
		{
			// EscapedCodeBase is turned into a Uri so that LocalPath yields a file-system path
			// with escaped characters such as spaces decoded.
			Uri riURI = new Uri (this.GetType ().Assembly.EscapedCodeBase);
			string asm_path = Path.GetDirectoryName (riURI.LocalPath);
			string template_dir = Path.Combine(asm_path, "DocumentTemplates");
			string full_template_path = Path.Combine(template_dir, filename);
			return full_template_path;
		}
		/// <summary> The gathered inputs and results this instance reports on.
		/// </summary>
		protected IGatheredEverything GatheredEverything
		{
			get;
			private set;
		}

		protected UserInputsAndSelectionsWeNeedToSave GatheredInputs
		{
			get;
			private set;
		}

		protected ResultsWeNeedToPresent GatheredResults
		{
			get;
			private set;
		}

		protected string TemplateFileName
		{
			get;
			private set;
		}
		/// <summary> Create and return a ASPOSE <c>Document</c> whose
		///   contents come from the Optimizer Engine's Bill of Materials.
		/// </summary>
		public Document BuildDocument ()
		{
			AsposeWordsUtil util = AsposeWordsUtil.Instance;
			// The template is reloaded from disk on every call, so each export starts from the
			// unfilled template.
			Document doc = new Document (TemplateFileName);
			
			CopyRequirements (util, doc);
			CopyResults (util, doc);
			CopyBillOfMaterials (util, doc);
			CopyLicenses (util, doc);

			// Runs after all properties are set so that fields referring to document properties
			// show the new values; if it ran earlier, those fields would keep the template's
			// values.
			doc.UpdateFields ();

			return doc;
		}

		private void CopyRequirements (AsposeWordsUtil util, Document doc)
		{
			StorageRequirementSelections storageRequirements = GatheredInputs.StorageRequirementSelections;
			GaldaLor.Synergy.QuickPlatformSelector.Model.DiskShelfAndOperatingSystemSelections diskShelfAndOperatingSystemSelections = GatheredInputs.DiskShelfAndOperatingSystemSelections;
			SystemBuildOptions buildOptions = GatheredInputs.SystemBuildOptionSelections;
			// The NAS share is derived as the rest of 100 percent, e.g. a SANProportion of 0.25
			// gives 25% SAN and 75% NAS.
			decimal nasFraction = 100;

			decimal sanFraction = ((GaldaLor.Synergy.CommonMath.Units.WrappedDecimal)storageRequirements.SANProportion).Value * 100;
			bool useMultiPathing = buildOptions.MultiPathHighAvailability;
			bool useWholeDisk = buildOptions.WholeDiskShelf;
			bool useLocalSyncMirror = buildOptions.LocalSyncMirror;
			bool useRoot = buildOptions.DedicatedRootAggregate;
			// SnapReserve and FractionalReserve are fractions and are scaled to percents, e.g. 0.2
			// is shown as "20%" by the N0 format.
			decimal snapReserve = (decimal)storageRequirements.SnapReserve * 100;
			decimal spaceReserve = (decimal)storageRequirements.FractionalReserve * 100;

			util.SetDocumentProperty (doc, "_UsableTB", storageRequirements.TotalDataSize.ToString());
			util.SetDocumentProperty (doc, "_NasSanPct", string.Format("{0:N0}% NAS  /  {1:N0}% SAN", (nasFraction - sanFraction), sanFraction));
			util.SetDocumentProperty (doc, "_SnapReserve", string.Format("{0:N0}%", snapReserve));
			util.SetDocumentProperty (doc, "_SpaceReserve", string.Format("{0:N0}%", spaceReserve));
			util.SetDocumentProperty (doc, "_DiskDriveModel", diskShelfAndOperatingSystemSelections.SelectedDrive.ToString());
			util.SetDocumentProperty (doc, "_ShelfModel", diskShelfAndOperatingSystemSelections.SelectedShelf.ToString());
			util.SetDocumentProperty (doc, "_ONTAPVersion", diskShelfAndOperatingSystemSelections.SelectedOperatingSystem);
			util.SetDocumentProperty (doc, "_MPHA", useMultiPathing ? "Yes" : "No");
			util.SetDocumentProperty (doc, "_WholeDiskShelf", useWholeDisk ? "Yes" : "No");
			util.SetDocumentProperty (doc, "_LocalSyncMirror", useLocalSyncMirror ? "Yes" : "No");
			util.SetDocumentProperty (doc, "_DedicatedRootAggr", useRoot ? "Yes" : "No");
			// Only a shelf named "DS14" gets the SFP description; every other shelf model is
			// reported with QSFP cables.
			util.SetDocumentProperty(doc, "_Cables_ControllerToShelfDesc", (diskShelfAndOperatingSystemSelections.SelectedShelf.Name.ToString() == "DS14" ? "SFP to SFP Cable" : "QSFP to QSFP Cable" ));
			util.SetDocumentProperty(doc, "_Cables_ShelfToShelfDesc", (diskShelfAndOperatingSystemSelections.SelectedShelf.Name.ToString() == "DS14" ? "SFP to SFP Cable" : "QSFP to QSFP Cable" ));
		}

		private void CopyResults (AsposeWordsUtil util, Document doc)
		{
			ModelInformation selectedModelInformation = GatheredInputs.SelectedModel;
			string controllerName = selectedModelInformation.ModelNumber;
			int totalDisks = GatheredResults.Consumption.ConsumedDisks.TotalCount;
			int internalDisks = GatheredResults.Consumption.ConsumedShelvesAndPorts.InternalDiskCount;
			// External disks are whatever is not internal, e.g. 48 total with 12 internal gives 36
			// external.
			int externalDisks = totalDisks - internalDisks;
			int shelves = GatheredResults.Consumption.ConsumedShelvesAndPorts.ExternalShelfCount;
			int stacks = GatheredResults.Consumption.ConsumedShelvesAndPorts.ExternalStackCount;
			int fcPortCount = GetPortCount(ShelfConnectionType.FC);
			int sasPortCount = GetPortCount(ShelfConnectionType.SAS);

			util.SetDocumentProperty (doc, "_ControllerModel", controllerName);
			util.SetDocumentProperty (doc, "_InternalDiskCount", internalDisks.ToString());
			util.SetDocumentProperty (doc, "_ExternalDiskCount", externalDisks.ToString());
			util.SetDocumentProperty (doc, "_DiskCount", totalDisks.ToString());
			util.SetDocumentProperty (doc, "_ShelfQuantity", shelves.ToString());
			util.SetDocumentProperty (doc, "_StackCount", stacks.ToString());
			util.SetDocumentProperty (doc, "_FCPortCount", fcPortCount.ToString());
			util.SetDocumentProperty (doc, "_SASPortCount", sasPortCount.ToString());
		}

		private void CopyBillOfMaterials (AsposeWordsUtil util, Document doc)
		{
			int shelves = GatheredResults.Consumption.ConsumedShelvesAndPorts.ExternalShelfCount;
			int stacks = GatheredResults.Consumption.ConsumedShelvesAndPorts.ExternalStackCount;
			int fcPortCount = GetPortCount(ShelfConnectionType.FC);
			int sasPortCount = GetPortCount(ShelfConnectionType.SAS);
			// Always zero here, so the PCI card row of the bill of materials is always removed
			// below.
			int cardQty = 0;
			int controllerToShelfQty = fcPortCount + sasPortCount;
			// Two cables for each shelf beyond the first in a stack, e.g. 6 shelves in 2 stacks
			// give 2 * (6 - 2) = 8 cables.
			int shelfToShelfQty = 2 * (shelves - stacks);
			
			util.SetDocumentProperty (doc, "_PCICardQty", cardQty.ToString ());
			util.SetDocumentProperty (doc, "_Cables_ControllerToShelf", controllerToShelfQty.ToString ());
			util.SetDocumentProperty (doc, "_Cables_ShelfToShelf", shelfToShelfQty.ToString ());

			// Relies on the template's third table being the bill of materials, with rows 2 to 5
			// for shelves, cards, controller-to-shelf cables and shelf-to-shelf cables in that
			// order.
			Table BoMTable = ((Aspose.Words.Story)(doc.FirstSection.Body)).Tables [2];
			RowCollection rows = BoMTable.Rows;
			// Rows are copied to an array first so the indexes stay fixed while earlier rows are
			// removed.
			Node[] nodes = rows.ToArray ();
			if (shelves == 0) nodes [2].Remove ();
			if (cardQty == 0) nodes [3].Remove ();
			if (controllerToShelfQty == 0) nodes [4].Remove ();
			if (shelfToShelfQty == 0) nodes [5].Remove ();
		}

		private void CopyLicenses (AsposeWordsUtil util, Document doc)
		{
			IEnumerable<LicenseOptionSelection> licenses = GatheredInputs.LicenseOptionSelections;

			// A null selection list leaves every license property at its template value.
			if (licenses == null)
			{ return; }
			foreach (LicenseOptionSelection lic in licenses)
			{
				bool isChecked = lic.IsChecked;
				string option = lic.LicenseOption.LicenseIdentifier;
				
				util.SetDocumentProperty(doc, licenseFieldMap[option], isChecked ? "Y" : "N");
			}
		}

		private int GetPortCount(ShelfConnectionType port)
		{
			var dict = GatheredResults.Consumption.ConsumedShelvesAndPorts.PortsConsumed;
			// A connection type with no consumed ports counts as zero rather than failing the
			// lookup.
			if (dict.ContainsKey(port))
			{ return dict[port]; }
			return 0;
		}
		/// <summary> Exports the content of this instance to a file with the given filename.
		///   Field data are updated before saving.
		/// </summary>
		/// <param name="strFilename">The file name for the file.</param>
		public bool ExportToWord (string strFilename)
		{
			var doc = BuildDocument ();

			doc.Save (strFilename);
			return true;
		}
		/// <summary> Exports the content of this instance to a PDF file with the given filename.
		/// </summary>
		/// <param name="strFilename">Filename to which the PDF is to
		///   be exported.</param>
		public bool ExportToPDF (string strFilename)
		{
			Document doc = BuildDocument ();

			SaveOptions save = new PdfSaveOptions ();
			save.SaveFormat = SaveFormat.Pdf;
			doc.Save (strFilename, save);
			return true;
		}
	}
}
