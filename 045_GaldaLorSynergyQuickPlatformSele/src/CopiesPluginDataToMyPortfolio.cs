using com.galdalor.pelnevan.synergy.pluginAPI;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace GaldaLor.Synergy.QuickPlatformSelector
{
    //
    // 5.1 Implementation
    //
    // Below is how the plugin's memory is copied to MyPortfolio's so that the "Save Scenario" UI
    // will be able to display it on the final page of the Save Scenario dialog: this is the shareable
    // summary information:
    //
    public class CopiesPluginDataToMyPortfolio
    {
        private QuickPlatformSelectorPlugin myPlugin;

        private MyPortfolioDataRootNode rootNode;

        public CopiesPluginDataToMyPortfolio(QuickPlatformSelectorPlugin plugin, MyPortfolioDataRootNode rootNode)
        {
            this.myPlugin = plugin;
            this.rootNode = rootNode;
        }

        //
        // Public API
        //
        public void CopyDataToMyPortfolio(IGatheredEverything gatherer)
        {
            // Must run first: it clears both trees and rebuilds the fixed child order that every
            // later step reads by position (Children[0] to Children[5] and Results.Children[0]).
            CreateAllRootNodes();

            CopyInputs(gatherer);

            CopyResults(gatherer);

            PersistInputObject(gatherer);

            // Serialize only after every node is filled in; anything added to the tree after this
            // line is missing from the saved plugin state.
            this.myPlugin.PluginOwner.SerializedPluginState = this.rootNode.toXML("");
        }

        /// <summary>
        /// Returns true when the results could not be saved, so "false" means success.
        /// </summary>
        public bool AddSystemsToModelAndGetFailed(IGatheredEverything gatherer)
        {
            var saveResults = new SaveQpsToStorageSystem(this.myPlugin, gatherer);
            if (saveResults.CanSaveResults)
            {
                saveResults.SaveResults();
                return false;
            }
            return true;
        }

        private void PersistInputObject(IGatheredEverything gatherer)
        {
            // Index 5 is the hidden "qpsSerializedDataNode" created last in CreateAllRootNodes;
            // inserting or reordering a root node there shifts this and every other positional
            // lookup.
            MyPortfolioNode serializedInputRootNode = this.rootNode.UserSelections.Children[5];
            string serializedString = GetSerializedStringForInputs(gatherer);
            serializedInputRootNode.TextData = serializedString;
        }

        private string GetSerializedStringForInputs(IGatheredEverything gatherer)
        {
            // Everything reachable from gatherer.Inputs must be marked serializable, or Serialize
            // throws and no plugin state is saved.
            BinaryFormatter formatter = new BinaryFormatter();
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            formatter.Serialize(stream, gatherer.Inputs);
            var bytes = stream.ToArray();
            // The bytes are turned into text with code page 1252 (the Western Windows default that
            // earlier saves used), which maps every byte to a character and back, so the loader
            // gets the original byte sequence on any machine.
            string result = Encoding.GetEncoding(1252).GetString(bytes);
            return result;
        }

        // Copies the user inputs.
        private void CopyInputs(IGatheredEverything gatherer)
        {
            UserInputsAndSelectionsWeNeedToSave inputs = gatherer.Inputs;
            CopyStorageRequirementSelections(inputs);
            CopyDiskShelfAndOSSelections(inputs);
            CopySelectedOptions(inputs);
            CopySelectedModel(gatherer);
            CopySelectedLicenseIdentifiers(inputs);
        }

        //
        // Copies inputs in the storage requirements box.
        //
        // Warning: MP sorts this tree by captions (title of each node): so, don't pad any of
        // these strings with spaces. Those spaces would be significant in the tree's display.
        // Sort order will be a function of number of spaces rather than alphabetic order.
        //
        private void CopyStorageRequirementSelections(UserInputsAndSelectionsWeNeedToSave inputs)
        {
            StorageRequirementSelections storageRequirementsSelectedInputs = inputs.StorageRequirementSelections;
            int totalDataSize = storageRequirementsSelectedInputs.TotalDataSize;
            string userPreferredUnits = storageRequirementsSelectedInputs.UserPreferredUnits;
            string sanPercent = GetSANPercentLabel(storageRequirementsSelectedInputs.SANProportion);

            // Children[0] is "storageRequirementsNode" from CreateAllRootNodes.
            MyPortfolioNode storageRequirementNode = this.rootNode.UserSelections.Children[0];
            // The caption shows size and units, for example "500 TiB", while the stored value is
            // the bare number "500".
            MyPortfolioNodeFactory.Instance.createDataNode(storageRequirementNode, "totalDataSizeNode", GetCogIndex(), "Data Size", totalDataSize.ToString() + " " + userPreferredUnits, totalDataSize.ToString());
            MyPortfolioNodeFactory.Instance.createDataNode(storageRequirementNode, "sanProportionNode", GetCogIndex(), "NAS:SAN", sanPercent, sanPercent);
        }

        // 
        // Copies selected inputs in the "Drive Model, Shelf Model and OS" box.
        //
        private void CopyDiskShelfAndOSSelections(UserInputsAndSelectionsWeNeedToSave inputs)
        {
            DiskShelfAndOperatingSystemSelections diskAndShelfAndOs = inputs.DiskShelfAndOperatingSystemSelections;
            string selectedDriveModel = (diskAndShelfAndOs.SelectedDrive != null) ? diskAndShelfAndOs.SelectedDrive.ToString() : string.Empty;
            string selectedShelfModel = (diskAndShelfAndOs.SelectedShelf != null) ? diskAndShelfAndOs.SelectedShelf.ToString() : string.Empty;
            // An empty or null OS falls back to the "Select Version" prompt, so the node never has
            // an empty caption.
            string selectedOS = (!string.IsNullOrEmpty(diskAndShelfAndOs.SelectedOperatingSystem)) ? diskAndShelfAndOs.SelectedOperatingSystem : "Select Version";

            // Children[1] is "driveModelShelfModelAndOSNode".
            MyPortfolioNode driveModelShelfModelAndOsRootNode = this.rootNode.UserSelections.Children[1];
            MyPortfolioNodeFactory.Instance.createDataNode(driveModelShelfModelAndOsRootNode, "selectedDriveNode", GetCogIndex(), "Drive", selectedDriveModel, selectedDriveModel);
            MyPortfolioNodeFactory.Instance.createDataNode(driveModelShelfModelAndOsRootNode, "selectedShelfNode", GetCogIndex(), "Shelf", selectedShelfModel, selectedShelfModel);
            MyPortfolioNodeFactory.Instance.createDataNode(driveModelShelfModelAndOsRootNode, "selectedOSNode", GetCogIndex(), "Data ONTAP", selectedOS, selectedOS);
        }

        // 
        // Copies inputs for hardware options.
        // 
        private void CopySelectedOptions(UserInputsAndSelectionsWeNeedToSave inputs)
        {
            // Children[2] is "optionsRootNode"; reserves go in before build options, which sets
            // their order under that node.
            MyPortfolioNode optionsRootNode = this.rootNode.UserSelections.Children[2];
            CopyFractionalReserveSnapReserve(inputs, optionsRootNode);

            CopyHardwareBuildOptions(inputs, optionsRootNode);
        }

        // 
        // Copies hardware build options.
        // 
        private void CopyHardwareBuildOptions(UserInputsAndSelectionsWeNeedToSave inputs, MyPortfolioNode optionsRootNode)
        {
            Action<string, string, bool> createCheckboxNode = (name, label, value) =>
            {
                CreateNodeForCheckBox(optionsRootNode, name, label, value);
            };

            createCheckboxNode("wholeDiskShelfNode", "Whole Disk Shelf", inputs.SystemBuildOptionSelections.WholeDiskShelf);
            createCheckboxNode("localSyncMirrorNode", "Local SyncMirror", inputs.SystemBuildOptionSelections.LocalSyncMirror);
            createCheckboxNode("multiPathHighAvailabilityNode", "MPHA", inputs.SystemBuildOptionSelections.MultiPathHighAvailability);
            createCheckboxNode("dedicatedRootAggregateNode", "Root Aggregate (3 disks)", inputs.SystemBuildOptionSelections.DedicatedRootAggregate);
        }

        // 
        // Helper for creating a checkbox node.
        // 
        private void CreateNodeForCheckBox(MyPortfolioNode checkBoxRootNode, string name, string label, bool value)
        {
            MyPortfolioNode node = MyPortfolioNodeFactory.Instance.createDataNode(checkBoxRootNode, name, this.GetCogIndex(), label, value.ToString(), value.ToString());
            // Unchecked options stay in the tree with the value "False" but are hidden, so the
            // summary lists only the checked ones.
            if (!value)
            {
                node.HideNode = true;
            }
        }

        //
        // Copies Fractional Reserve & Snapshot Reserve.
        // 
        private void CopyFractionalReserveSnapReserve(UserInputsAndSelectionsWeNeedToSave inputs, MyPortfolioNode optionsRootNode)
        {
            StorageRequirementSelections storageRequirementsSelectedInputs = inputs.StorageRequirementSelections;
            string fractionalReserve = storageRequirementsSelectedInputs.FractionalReserve.ToString();
            string snapReserve = storageRequirementsSelectedInputs.SnapReserve.ToString();

            MyPortfolioNodeFactory.Instance.createDataNode(optionsRootNode, "snapReserveNode", GetCogIndex(), "Snapshot Reserve", snapReserve, snapReserve);
            MyPortfolioNodeFactory.Instance.createDataNode(optionsRootNode, "fractionalReserveNode", GetCogIndex(), "Fractional Reserve", fractionalReserve, fractionalReserve);
        }

        //
        // This is used for Save Scenario to show a summary of the results to the user.
        //
        // This copies user input and results relating to the "Platform Model" box on the 1st page of the dialog.
        //
        private void CopySelectedModel(IGatheredEverything gatherer)
        {
            // Children[3] is "platformModelNode"; model figures come before head room under it.
            MyPortfolioNode platformModelNode = this.rootNode.UserSelections.Children[3];
            CopyModelCapacityAndDisks(gatherer, platformModelNode);
            CopyHeadRoomInformation(gatherer, platformModelNode);
        }

        // 
        // Copies head room relating information to the result part of the plugin part.
        // 
        private void CopyHeadRoomInformation(IGatheredEverything gatherer, MyPortfolioNode platformModelNode)
        {
            ResultsWeNeedToPresent results = gatherer.Results;
            HeadRoomInfomation headRoom = results.HeadRoom;
            // With no head room result, no remaining-capacity nodes are written instead of zeros.
            if (headRoom != null)
            {
                int capacity = headRoom.RemainingRawTB;
                int disks = headRoom.RemainingDisks;

                MyPortfolioNodeFactory.Instance.createDataNode(platformModelNode, "remainingRawTBNode", this.GetCogIndex(), "Remaining Capacity", capacity.ToString() + " TiB", capacity.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(platformModelNode, "remainingDisksNode", this.GetCogIndex(), "Remaining Disks", disks.ToString() + " Disks", disks.ToString());
            }
        }

        //
        // Copies the User Input relating to the "Platform Model" box on the 1st page of the dialog.
        // 
        private void CopyModelCapacityAndDisks(IGatheredEverything gatherer, MyPortfolioNode platformModelNode)
        {
            UserInputsAndSelectionsWeNeedToSave inputs = gatherer.Inputs;
            ModelInformation model = inputs.SelectedModel;
            // With no selected model, the platform node is left with no children.
            if (model != null)
            {
                int maximumRaw_TB = model.MaximumRaw_TB;
                int maximumDisks = model.MaximumDisks;
                string modelNumber = model.ModelNumber;

                MyPortfolioNodeFactory.Instance.createDataNode(platformModelNode, "modelNumberNode", this.GetCogIndex(), "Model Number", modelNumber, modelNumber);
                MyPortfolioNodeFactory.Instance.createDataNode(platformModelNode, "maximumRaw_TBNode", this.GetCogIndex(), "Max Capacity", maximumRaw_TB.ToString() + " TiB", maximumRaw_TB.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(platformModelNode, "maximumDisksNode", this.GetCogIndex(), "Max Disks", maximumDisks.ToString() + " Disks", maximumDisks.ToString());
            }
        }

        // 
        // Copies the selected license IDS.
        // 
        private void CopySelectedLicenseIdentifiers(UserInputsAndSelectionsWeNeedToSave inputs)
        {
            IEnumerable<LicenseOptionSelection> licenseOptionSelections = inputs.LicenseOptionSelections;
            // Children[4] is "licenseOptionsNode".
            MyPortfolioNode licenseRootNode = this.rootNode.UserSelections.Children[4];
            if (licenseOptionSelections != null)
            {
                foreach (LicenseOptionSelection license in licenseOptionSelections)
                {
                    bool isChecked = license.IsChecked;
                    
                    string name = license.LicenseOption.LicenseDescription;
                    string label = name;
                    // The node name comes from the license description, so two licenses with the
                    // same description produce nodes with the same name.
                    CreateNodeForCheckBox(licenseRootNode, name + "Node", label, isChecked);
                }
            }
        }


        //
        // Copies the user output to Plugin's result. This is not the "returned results for plugins" as 
        // MyPortfolio and the Storage Systems for FS&O are created outside of the plugin after the
        // "Save Scenario" (ChangeManage.AddUpdateWithOperation(@operation)) is invoked.
        //
        // This output is shown in the shareable area of the "Save Scenario" dialog's last page.
        //
        private void CopyResults(IGatheredEverything gatherer)
        {
            ResultsWeNeedToPresent results = gatherer.Results;
            // Results.Children[0] is "resultsNode", the only results child.
            MyPortfolioNode resultsNode = this.rootNode.Results.Children[0];

            // The call order fixes the order of nodes under the results node: disks, capacity
            // summary, model, then shelves and ports.
            CopyDisksToResults(results, resultsNode);
            CopyStorageReqSummary(gatherer, resultsNode);
            CopyModelToResults(gatherer, resultsNode);
            CopyDiskShelvesAndPorts(gatherer, resultsNode);
        }

        // 
        // Copies the "Shelves and Ports" box on the results page. 
        // 
        private void CopyDiskShelvesAndPorts(IGatheredEverything gatherer, MyPortfolioNode resultsNode)
        {
            ResultsWeNeedToPresent results = gatherer.Results;

            if (results.Consumption != null)
            {
                int internalDiskCount = results.Consumption.ConsumedShelvesAndPorts.InternalDiskCount;
                // Internal and external shelves are added into one count, for example 1 internal
                // and 3 external give 4.
                int diskShelfCount = results.Consumption.ConsumedShelvesAndPorts.InternalShelfCount + results.Consumption.ConsumedShelvesAndPorts.ExternalShelfCount;
                int stackCount = results.Consumption.ConsumedShelvesAndPorts.ExternalStackCount;
                int fcPortCount = GetPortCount(results, ShelfConnectionType.FC);
                int sasPortCount = GetPortCount(results, ShelfConnectionType.SAS);

                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "internalDiskCountNode", this.GetCogIndex(), "Internal Disks", internalDiskCount.ToString(), internalDiskCount.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "diskShelfCountNode", this.GetCogIndex(), "Disk Shelves", diskShelfCount.ToString(), diskShelfCount.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "stackCountNode", this.GetCogIndex(), "Stacks", stackCount.ToString(), stackCount.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "fCPortCountNode", this.GetCogIndex(), "FC Ports", fcPortCount.ToString(), fcPortCount.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "sasPortCountNode", this.GetCogIndex(), "SAS Ports", sasPortCount.ToString(), sasPortCount.ToString());
            }
        }

        //
        // Returns the number of ports of a type.
        //
        private int GetPortCount(ResultsWeNeedToPresent results, ShelfConnectionType port)
        {
            if (results.Consumption != null)
            {
                Dictionary<ShelfConnectionType, int> portsConsumed = results.Consumption.ConsumedShelvesAndPorts.PortsConsumed;
                // A connection type missing from the dictionary counts as 0 ports, not an error.
                if (portsConsumed.ContainsKey(port))
                {
                    return portsConsumed[port];
                }
            }
            return 0;
        }
 
        /// <summary>
        /// Copies data to the plugin's results for "Sotrage Systems (raw capacity) & Net Useable(NAS & SAN)" box.
        /// </summary>
        /// <param name="gatherer">interface that gives us what we need for a result summary.</param>
        /// <param name="resultsNode">node that is the root of the results that we are saving.</param>
        private void CopyStorageReqSummary(IGatheredEverything gatherer, MyPortfolioNode resultsNode)
        {
            // Without a consumption result the "Marketing" node is skipped, but the net usable
            // figures below are still written from the inputs.
            if (gatherer.Results.Consumption != null)
            {
                int capacity = gatherer.Results.Consumption.ConsumedRawTB;
                MyPortfolioNodeFactory.Instance
                    .createDataNode(resultsNode, "marketingTBNode", this.GetCogIndex(), "Marketing",
                    capacity.ToString() + " TB", capacity.ToString());                                  
            }

            StorageRequirementSelections storageReq = gatherer.Inputs.StorageRequirementSelections;
            decimal sanProportion = storageReq.SANProportion;
            string sanCap = GetNetUsable(gatherer, sanProportion);
            // NAS gets the rest of the total, for example a SAN proportion of 0.3 gives NAS 0.7.
            string nasCap = GetNetUsable(gatherer, 1 - sanProportion); // inverse of SAN.

            MyPortfolioNodeFactory.Instance
                .createDataNode(resultsNode, "netUsableNASNode", this.GetCogIndex(), "Net Usable(NAS)",
                nasCap, nasCap);                                          
            MyPortfolioNodeFactory.Instance
                .createDataNode(resultsNode, "netUsableSANNode", this.GetCogIndex(), "Net Usable(SAN)",
                sanCap, sanCap);             
            
        }

        private string GetNetUsable(IGatheredEverything gatherer, decimal sanNasProportion)
        {
            TiB tibUsableRequest = GetRequestedCapacityTiB(gatherer);
            // Example: a 100 TiB request with 0.3 gives 30 TiB.
            TiB result = tibUsableRequest * sanNasProportion;
            // The implicit TiB to TB conversion keeps the TB figure matched to the TiB value shown
            // beside it.
            TB resultInTB = (TB)result;
            decimal storageRequirementInTB = Math.Round((decimal)resultInTB, 2);
            // The TB figure is rounded to 2 decimals; the TiB part is shown as TiB formats it.
            string storageRequirementInTiB = result + " (" + storageRequirementInTB + " TB)";
            return storageRequirementInTiB;
        }

        private TiB GetRequestedCapacityTiB(IGatheredEverything gatherer)
        {
            StorageRequirementSelections requirements = gatherer.Inputs.StorageRequirementSelections;           
            // TotalDataSize is taken as TiB whatever UserPreferredUnits says.
            decimal requestedCapacity = requirements.TotalDataSize;
            TiB tibRequested = (TiB)requestedCapacity;
            return tibRequested;
        }


        // 
        // Copies the model name to the result page of the "Save Scenario" dialog.
        // 
        private void CopyModelToResults(IGatheredEverything gatherer, MyPortfolioNode resultsNode)
        {
            if (gatherer.Inputs.SelectedModel != null)
            {
                string modelNumber = gatherer.Inputs.SelectedModel.ModelNumber;
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "modelNumberNode", this.GetCogIndex(), "Model", modelNumber, modelNumber);
            }
        }

        //
        // Copies the "Disks Consumed" box to the result page of the "Save Scenario" dialog.
        //
        private void CopyDisksToResults(ResultsWeNeedToPresent results, MyPortfolioNode resultsNode)
        {
            if (results.Consumption != null)
            {
                int dataCount = results.Consumption.ConsumedDisks.DataCount;
                int parityCount = results.Consumption.ConsumedDisks.ParityCount;
                // Policy-based and shelf-rounding spares are shown together as one "Spares" count.
                int spareCount = results.Consumption.ConsumedDisks.PolicyBasedSpareCount + results.Consumption.ConsumedDisks.ShelfRoundingSpareCount;
                int dedicatedCount = results.Consumption.ConsumedDisks.DedicatedCount;
                int mirrorCount = results.Consumption.ConsumedDisks.MirrorCount;
                int totalCount = results.Consumption.ConsumedDisks.TotalCount;

                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "dataCountNode", this.GetCogIndex(), "Data Disks", dataCount.ToString(), dataCount.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "parityCountNode", this.GetCogIndex(), "Parity Disks", parityCount.ToString(), parityCount.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "spareDisksNode", this.GetCogIndex(), "Spares", spareCount.ToString(), spareCount.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "dedicatedDisksNode", this.GetCogIndex(), "Dedicated Disks", dedicatedCount.ToString(), dedicatedCount.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "mirrorDisksNode", this.GetCogIndex(), "Mirror Disks", mirrorCount.ToString(), mirrorCount.ToString());
                MyPortfolioNodeFactory.Instance.createDataNode(resultsNode, "totalCountNode", this.GetCogIndex(), "Total Disks", totalCount.ToString(), totalCount.ToString());
            }
        }

        // 
        // Gets the index of an icon image to use. Index 0 is the image of a black cog with white background.
        // 
        private int GetCogIndex()
        {
            return Convert.ToInt32(SynergyImages.MyPortfolioImage.Cog0);
        }

        //
        // Must call even in new case of no loaded QPS scenario.
        //
        private void CreateAllRootNodes()
        {
            // Clearing first keeps a repeated save from adding a second set of root nodes.
            this.rootNode.UserSelections.Children.Clear();
            this.rootNode.Results.Children.Clear();

            MyPortfolioNodeFactory f = MyPortfolioNodeFactory.Instance;

            f.createDataNode(this.rootNode.UserSelections, "storageRequirementsNode", GetCogIndex(), null, "Storage Requirements", "");
            f.createDataNode(this.rootNode.UserSelections, "driveModelShelfModelAndOSNode", GetCogIndex(), null, "Drive Model, Shelf Model and OS", "");
            f.createDataNode(this.rootNode.UserSelections, "optionsRootNode", GetCogIndex(), null, "Options", "");
            f.createDataNode(this.rootNode.UserSelections, "platformModelNode", GetCogIndex(), null, "Platform Model", "");
            f.createDataNode(this.rootNode.UserSelections, "licenseOptionsNode", GetCogIndex(), null, "Licenses", "");
            // This node holds the serialized inputs; it is hidden because its text is not meant
            // for display.
            MyPortfolioNode serializedScenario = f.createDataNode(this.rootNode.UserSelections, "qpsSerializedDataNode", GetCogIndex(), null, "QPSSerializedData", "");
            serializedScenario.HideNode = true;

            f.createDataNode(this.rootNode.Results, "resultsNode", GetCogIndex(), null, "Results", "");
        }


        //
        // Returns the splitting of SAN:NAS as text
        //
        private string GetSANPercentLabel(Proportion sanProportion)
        {
            decimal percentSAN = sanProportion.Value * 100;
            // Example: a proportion of 0.25 gives "75% NAS  /  25% SAN"; N0 rounds to whole
            // percent.
            string label = string.Format("{0:N0}% NAS  /  {1:N0}% SAN", 100 - (percentSAN), percentSAN);
            return label;
        }
    }
}
