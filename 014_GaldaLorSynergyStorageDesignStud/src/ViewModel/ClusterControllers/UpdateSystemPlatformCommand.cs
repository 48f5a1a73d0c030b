/*
 * Moves a storage system to a new platform/OS combination and brings its hardware into line with
 * it. Execution stores the target platform and its compatibility information in fields that the
 * helpers read. It then adjusts the controller count, refreshes motherboard ports, detaches the
 * system from its cluster for a non Cluster-Mode OS, swaps unsupported embedded shelves or drives
 * and rebuilds the affected aggregates. Finally it binds the new platform, resets the partner
 * controller's rack position, replaces the NVRAM card and adds MetroCluster parts. The order
 * matters: the port step compares against the still-bound old platform, while the MetroCluster
 * step reads the newly bound one.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Data;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model.Building;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    public class UpdateSystemPlatformCommand : UpdateStorageSystemCommandBase
    {
        #region Private fields

        /// <summary>
        /// Target platform of the current run, set first in ExecuteInsideUndoGroup.
        /// </summary>
        private BoundPlatformOSRow boundPlatform;
        /// <summary>
        /// Built from boundPlatform on each run. It supplies the embedded shelf model the new
        /// platform supports and the supported drives for each shelf model.
        /// </summary>
        private StorageSystemCompatibilityInformation compatibilityInfo;
        #endregion

        #region Command execution
       
        public override bool CanExecute(object parameter)
        {
            // Choosing the platform that is already bound disables the command.
            return parameter is BoundPlatformOSRow &&
                   (BoundPlatformOSRow)parameter != StorageSystem.BoundPlatformIfKnown;
        }
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            this.boundPlatform = parameter as BoundPlatformOSRow;
            // Repeats the CanExecute test, so executing with the current platform changes nothing.
            if (this.boundPlatform == StorageSystem.BoundPlatformIfKnown)
            {
                return;
            }

            this.compatibilityInfo = new StorageSystemCompatibilityInformation(this.boundPlatform);

            // Runs before the port refresh, so a newly added partner controller is included in it
            // and a removed one is not.
            AddRemoveControllerIfNeed();
            UpdateOnBoardPorts();
            UnsetCModeIfNeed();

            UpdateEmbeddedDrivesAndUpdateAggregateIfNeed();
            // The platform is bound only here: UpdateOnBoardPorts above compared against the old
            // platform, and BuildFMCIfNeed below reads the new one.
            this.StorageSystem.BoundPlatformIfKnown = this.boundPlatform;

            UpdateCabinetPositionIfNeed();

            new AddsNvramPciCard(this.StorageSystem).RemoveNVRAMCardIfExistAndAddNewIfPossible();
            BuildFMCIfNeed(this.StorageSystem);
        }
        #endregion

        protected override string GetOperationDescription(object parameter)
        {
            return "Change system platform/OS";
        }

        #region Private methods

        private void UpdateOnBoardPorts()
        {
            // Ports are refreshed only when no platform was bound or the platform model changes. A
            // change of OS alone keeps them.
            if (this.StorageSystem.BoundPlatformIfKnown == null ||
                this.boundPlatform.PlatformModel != this.StorageSystem.BoundPlatformIfKnown.PlatformModel)
            {
                var portsInfo = DecodesPlatformPortInformation.GetMotherboardPortInformation(this.boundPlatform.PlatformModelRow);
                this.StorageSystem.Controllers.ToList().ForEach(c => UpdateOnBoardPortsOnController(c, portsInfo));
            }
        }

        private void UpdateOnBoardPortsOnController(Controller controller, IEnumerable<PortInformation> portsInfo)
        {
            // The motherboard card is the one in slot 0. A controller without one gets a new
            // motherboard card for the new platform instead.
            var motherboardCard = controller.Cards.Where(card => card.Slot == 0).SingleOrDefault();
            if (motherboardCard != null)
            {
                var ports = motherboardCard.Ports;

                // Remove obsolete ports
                foreach (var port in ports.ToList())
                {
                    // A port survives only if the new information has an entry with its identifier
                    // and a similar type. A port whose identifier matches but whose type does not
                    // is deleted here and then recreated below from the new information.
                    if (!portsInfo.Where(p => p.Identifier == port.PortIdentifier && IsPortTypeSimilar(port, p)).Any())
                    {
                        port.Delete();
                    }
                }

                // Add new ports
                foreach (var portinfo in portsInfo)
                {
                    if (!ports.Where(p => p.PortIdentifier == portinfo.Identifier && IsPortTypeSimilar(p, portinfo)).Any())
                    {
                        StorageSystemBuilder.CreatePort(motherboardCard, portinfo);
                    }
                }
            }
            else
            {
                // Uses the new platform, since the one still bound to the system is the old one.
                StorageSystemBuilder.CreateMotherBoardCard(this.boundPlatform.PlatformModelRow, controller);
            }
        }

        private void AddRemoveControllerIfNeed()
        {
            // A one-controller platform drops the last controller of a pair, and a two-controller
            // platform gains a partner. Any other case leaves the controllers as they are.
            if (this.boundPlatform.PlatformModelRow.GetControllerCount() == 1 && this.StorageSystem.HasTwoControllers)
            {
                this.StorageSystem.Controllers.Last().Delete();
            }
            else if (this.boundPlatform.PlatformModelRow.GetControllerCount() == 2 && !this.StorageSystem.HasTwoControllers)
            {
                AddPartnerController();
            }
        }

        private void AddPartnerController()
        {
            // The partner is modelled on the first controller and named from the scenario model.
            var primaryController = this.StorageSystem.Controllers.FirstOrDefault();
            var partnerName = DetermineNewControllerName.DetermineControllerName((ScenarioModel)this.StorageSystem.Model);

            // The partner receives its cards, ports and onboard port configuration first and is
            // attached to the system last.
            Controller partnerController = new Controller
            {
                Name = partnerName
            };

            //Copy all the cards and onboard ports from primary to partner controller
            primaryController.Cards.ToList().ForEach(card => CopyCardToPartnerController(card, partnerController));

            //save the config properties
            foreach (var port in primaryController.OnboardPortConfiguration.Keys)
            {
                partnerController.OnboardPortConfiguration.Add(port, primaryController.OnboardPortConfiguration[port]);
            }

            partnerController.StorageSystem = this.StorageSystem;
        }

        private void UnsetCModeIfNeed()
        {
            // Any OS family other than the literal "Cluster-Mode" removes a clustered system from
            // its cluster, through the same call RemoveFromClusterCommand uses.
            if (this.boundPlatform.OperatingSystemReleaseRow.OperatingSystemFamilyRow.Name != "Cluster-Mode" &&
                this.StorageSystem.Cluster != null)
            {
                ClusterBuilder.RemoveStorageSystemFromCluster(this.StorageSystem.Cluster, this.StorageSystem);
            }
        }

        // An embedded shelf with compatible drives of the same size is selected. This is the best approximation when 
        // a compatible drive with the same model number can't be found.
        private void UpdateEmbeddedDrivesAndUpdateAggregateIfNeed()
        {
            var existingShelf = this.StorageSystem.GetEmbeddedShelf();

            if (existingShelf != null)
            {
                // Captured before anything is deleted, so replacement drives of the same size can
                // be chosen. First() throws on an embedded shelf with no drives.
                var drivesummary = existingShelf.Drives.First().CapacitySummary;

                // The configuration stays untouched only when both the shelf model and the first
                // drive's model are supported.
                if (IsExistingEmbeddedShelfSupportedByNewPlatform() && IsExistingEmbeddedDriveSupportedByNewPlatform())
                {
                    return;
                }

                // Collected while the old drives are still on the embedded shelf, so their
                // aggregates can be rebuilt after the swap.
                var aggregates = GetAggregatesAssignedWithInternalDrives();

                // Delete existing embedded shelf if at least one configurator attribute is new
                if (this.compatibilityInfo.SupportedEmbeddedShelf == null ||
                    !IsExistingEmbeddedShelfSupportedByNewPlatform() ||
                    !IsExistingEmbeddedDriveSupportedByNewPlatform())
                {
                    existingShelf.Delete();
                }

                if (this.compatibilityInfo.SupportedEmbeddedShelf != null)
                {
                    // New drive: Select new embedded shelf with drives of the same size
                    var drives = this.compatibilityInfo.SupportedDrivesByShelf[this.compatibilityInfo.SupportedEmbeddedShelf];
                    // Only drives whose capacity summary equals that of the old first drive
                    // qualify, and the first match is used. If none qualifies, the system is left
                    // without an embedded shelf.
                    var driveRows = drives.Where(d => d.GetCapacitySummary().Equals(drivesummary));

                    if (driveRows.Any())
                    {
                        var builder = new StorageSystemBuilder(this.StorageSystem);

                        builder.WithEmbeddedShelf()
                            .Containing(driveRows.First(), true);
                    }
                }

                // Update aggregate if needed
                foreach (var aggregate in aggregates)
                {
                    // Each aggregate appears once in the list, so each is rebuilt once.
                    var reBuilder = new AggregateRaidGroupRebuilder(aggregate);
                    reBuilder.ReBuildAggregateRaidGroup();
                }
            }
        }

        private void UpdateCabinetPositionIfNeed()
        {
            // Applies only to an embedded two-controller system whose last controller has a rack
            // number above 0. Both its rack number and its position are reset to 0.
            if (this.StorageSystem.IsEmbedded() && this.StorageSystem.HasTwoControllers && this.StorageSystem.Controllers.Last().RackNumber > 0)
            {
                 this.StorageSystem.Controllers.Last().RackNumber = 0;
                 this.StorageSystem.Controllers.Last().PositionInRack = 0;
            }
        }

        private static bool IsPortTypeSimilar(PhysicalPortBase port, PortInformation pinfo)
        {
            // True when both ports carry the given flag, even if their full type values differ.
            Func<PortType, bool> IsSharedCabling = (type) =>
                port.Type.HasFlag(type) && pinfo.Type.HasFlag(type);

            // Card ports and onboard ports never match each other.
            // CommonMath's PortType carries no Card flag, so no port is marked as a card port and every
            // pair passes this test (HasFlag(Unknown) is true for both).
            var isSameCardType = port.Type.HasFlag(PortType.Unknown) == pinfo.Type.HasFlag(PortType.Unknown);

            // Example: two types that differ elsewhere but both carry the SAS flag count as
            // similar. Types that share neither the SAS nor the FCVI flag must be equal.
            return isSameCardType && 
                   (port.Type == pinfo.Type ||
                    // CommonMath's PortType has no separate high-speed SAS (optical, copper) types: both are SAS.
                    IsSharedCabling(PortType.SAS) ||
                    IsSharedCabling(PortType.FCVI));
        }

        private IEnumerable<Aggregate> GetAggregatesAssignedWithInternalDrives()
        {
            // Distinct collapses an aggregate spread over several internal drives into one entry.
            return this.StorageSystem.GetEmbeddedShelf().Drives.ToList().Where(d => d.Aggregate != null)
                                .Select(d => d.Aggregate).Distinct().ToList();
        }

        private bool IsExistingEmbeddedDriveSupportedByNewPlatform()
        {
            // Only the first drive's model is checked, and it stands for the whole shelf.
            var existing = this.StorageSystem.GetEmbeddedShelf().Drives.First().PhysicalModelIfKnown;

            if (!this.compatibilityInfo.SupportedDrivesByShelf[this.compatibilityInfo.SupportedEmbeddedShelf].Contains(existing))
            {
                return false;
            }
            return true;
        }   

        private bool IsExistingEmbeddedShelfSupportedByNewPlatform()
        {
            if (this.compatibilityInfo.SupportedEmbeddedShelf != this.StorageSystem.GetEmbeddedShelf().ShelfModelIfKnown)
            {
                return false;
            }

            return true;
        }

        private Card CopyCardToPartnerController(Card card, Controller destController)
        {
            // The copy keeps model, description, part number mask and slot, and setting Controller
            // attaches it to the partner.
            var realCard = new Card
            {
                Model = card.Model,
                Description = card.Description,
                PartNumberMask = card.PartNumberMask,
                Slot = card.Slot,
                Controller = destController
            };

            foreach (PhysicalPortBase port in card.Ports)
            {
                // Ports that are neither block nor network come back null and are left out of the
                // copy.
                var clone = MakePort(port);
                if (clone != null)
                {
                    clone.Card = realCard;
                }
            }

            return realCard;
        }

        private static PhysicalPortBase MakePort(PhysicalPortBase sourcePort)
        {
            // Block is tested first, so a type carrying both flags becomes a block port.
            var isNetworkPort = sourcePort.Type.HasFlag(PortType.Network);
            var isBlockPort = sourcePort.Type.HasFlag(PortType.Block);

            //cannot be both net and block port
            if (isBlockPort)
            {
                return new PhysicalBlockPort () { Type = sourcePort.Type, PortIdentifier = sourcePort.PortIdentifier };
            }
            else if (isNetworkPort)
            {
                return new PhysicalNetworkPort () { Type = sourcePort.Type, PortIdentifier = sourcePort.PortIdentifier };
            }

            return null;
        }

        private void BuildFMCIfNeed(StorageSystem system)
        {
            // For MetroCluster platforms the builder adds an FCVI card and licences, then each
            // controller gets a site. ElementAt(1) requires two controllers here.
            if (system.BoundPlatformIfKnown.PlatformModelRow.IsMetroCluster())
            {
                var builder = new MetroClusterBuilder(system);

                builder.WithFCVICard();
                builder.WithRequiredLicenses();

                var controller1 = system.Controllers.ElementAt(0);
                var controller2 = system.Controllers.ElementAt(1);

                // The first controller keeps any site it already has. The second is given a site
                // when it has none or shares the first controller's site.
                if (controller1.Site == null)
                {
                    controller1.Site = GetSite(controller1, false);
                }

                if (controller2.Site == null || controller2.Site == controller1.Site)
                {
                    controller2.Site = GetSite(controller2, true);
                }
            }
        }

        private Site GetSite(Controller controller, bool isPartner)
        {
            // The controller's Model is enumerated as a plain sequence and filtered to its Site
            // objects.
            var model = (System.Collections.IEnumerable)controller.Model;
            var sites = model.OfType<Site>();
            if (!isPartner)
            {
                // A primary controller takes the model's first site, or a new site named "local
                // site" when there is none.
                var existingSite = sites.FirstOrDefault();
                return existingSite == null ? new Site { Name = "local site" } : existingSite;
            }

            var primaryNode = controller.StorageSystem.Controllers.Where(c => c != controller).First();
            // A partner takes the first site that differs from the other controller's site, or a
            // new "remote site". Example: with sites A and B and the primary on A, the partner
            // gets B; with only A, it gets a new remote site.
            var partnerSite = sites.Where(s => s != primaryNode.Site).FirstOrDefault();
            return partnerSite == null ? new Site { Name = "remote site" } : partnerSite;
        }
        #endregion
    }
}
