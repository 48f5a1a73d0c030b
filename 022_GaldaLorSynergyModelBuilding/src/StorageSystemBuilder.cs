/*
 * Builds a storage system in a scenario model from a bound platform and OS row: the system, its
 * controllers (as many as the platform has) each with its motherboard card and onboard ports, then,
 * through fluent calls, licences, an embedded shelf and external shelves filled with drives.
 * Every new object is given its properties first and joins the model last, so the model's indexes
 * (system.Controllers, .Shelves, .AllDrives...) take it in with its final values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    public class StorageSystemBuilder
    {
        private StorageSystemCompatibilityInformation compatibilityInformation;

        public StorageSystemBuilder()
        {
        }

        public StorageSystemBuilder(StorageSystem system)
        {
            this.StorageSystem = system;
        }

        public StorageSystem StorageSystem { get; private set; }

        /// <summary>
        /// What the system's bound platform supports; null while no platform is bound.
        /// </summary>
        public StorageSystemCompatibilityInformation CompatibilityInformation
        {
            get
            {
                var platform = this.StorageSystem == null ? null : this.StorageSystem.BoundPlatformIfKnown;
                if (platform == null)
                {
                    return null;
                }
                if (this.compatibilityInformation == null || this.compatibilityInformation.BoundPlatform != platform)
                {
                    this.compatibilityInformation = new StorageSystemCompatibilityInformation(platform);
                }
                return this.compatibilityInformation;
            }
        }

        public StorageSystemBuilder CreateSystem(ScenarioModel model, StorageSystemCompatibilityInformation compatibility)
        {
            this.compatibilityInformation = compatibility;
            return CreateSystem(model, compatibility.BoundPlatform);
        }

        /// <summary>
        /// Controllers are left unnamed; callers name them from the scenario.
        /// </summary>
        public StorageSystemBuilder CreateSystem(ScenarioModel model, BoundPlatformOSRow platformOS)
        {
            var system = new StorageSystem { BoundPlatformIfKnown = platformOS };
            system.Model = model;
            this.StorageSystem = system;

            foreach (var _ in Enumerable.Range(0, platformOS.PlatformModelRow.GetControllerCount()))
            {
                var controller = new Controller { StorageSystem = system };
                controller.Model = model;
                CreateMotherBoardCard(platformOS.PlatformModelRow, controller);
            }

            return this;
        }

        /// <summary>
        /// Sets the licence on every controller of the system.
        /// </summary>
        public StorageSystemBuilder WithLicense(string name, string key)
        {
            foreach (var controller in this.StorageSystem.Controllers)
            {
                controller.Licenses[name] = key;
            }
            return this;
        }

        /// <summary>
        /// A new, empty embedded shelf of the platform's embedded shelf model.
        /// </summary>
        public ShelvesReference WithEmbeddedShelf()
        {
            var shelfModel = this.CompatibilityInformation == null ? null : this.CompatibilityInformation.SupportedEmbeddedShelf;
            var shelf = AddShelf(shelfModel, true, null);
            return new ShelvesReference(this, new[] { shelf });
        }

        /// <summary>
        /// New, empty external shelves. With enforceCompatibility a shelf model the platform does
        /// not support is refused.
        /// </summary>
        public ShelvesReference WithExternalShelves(ShelfRow shelfModel, int count, bool enforceCompatibility = true, Site site = null)
        {
            if (enforceCompatibility && this.CompatibilityInformation != null
                && !this.CompatibilityInformation.SupportedExternalShelves.Contains(shelfModel))
            {
                throw new ArgumentOutOfRangeException("shelfModel", string.Format(
                    "The shelf of type {0} is not compatible with storage system {1}.",
                    shelfModel.ShelfName, this.StorageSystem.BoundPlatformIfKnown.PlatformModelRow.Name));
            }

            var shelves = Enumerable.Range(0, count).Select(_ => AddShelf(shelfModel, false, site)).ToList();
            return new ShelvesReference(this, shelves);
        }

        private Shelf AddShelf(ShelfRow shelfModel, bool isEmbedded, Site site)
        {
            var shelf = new Shelf
            {
                ShelfModelIfKnown = shelfModel,
                IsEmbedded = isEmbedded,
                Site = site,
                StorageSystem = this.StorageSystem
            };
            shelf.Model = this.StorageSystem.Model;
            return shelf;
        }

        /// <summary>
        /// Slot 0 holds the motherboard card with the platform's onboard ports.
        /// </summary>
        public static Card CreateMotherBoardCard(PlatformModelRow platform, Controller controller)
        {
            var card = new Card { Controller = controller, Slot = 0, Description = "Motherboard" };
            card.Model = controller.Model;

            foreach (var info in DecodesPlatformPortInformation.GetMotherboardPortInformation(platform))
            {
                CreatePort(card, info);
            }
            return card;
        }

        /// <summary>
        /// An onboard FC or SAS port is a target when the controller's onboard port configuration
        /// says so ("Target" or "IN"), else an initiator.
        /// </summary>
        public static IPort CreatePort(Card card, PortInformation info)
        {
            var controller = card.Controller as Controller;
            string mode;
            bool isTarget = controller != null
                            && controller.OnboardPortConfiguration.TryGetValue(info.Identifier, out mode)
                            && (mode == "Target" || mode == "IN");

            var port = CardBuilder.MakeAndAttachPort(card, info, isTarget);
            var member = port as BelongsToModel;
            if (member != null)
            {
                member.Model = card.Model;
            }
            return port;
        }

        /// <summary>
        /// The shelves one With... call made; Containing fills them with drives.
        /// </summary>
        public class ShelvesReference : IEnumerable<Shelf>
        {
            private readonly StorageSystemBuilder builder;
            private readonly List<Shelf> shelves;

            internal ShelvesReference(StorageSystemBuilder builder, IEnumerable<Shelf> shelves)
            {
                this.builder = builder;
                this.shelves = shelves.ToList();
            }

            public IEnumerable<Shelf> Shelves
            {
                get { return this.shelves; }
            }

            public IEnumerable<Shelf> GetShelves()
            {
                return this.shelves;
            }

            /// <summary>
            /// Fills every shelf with as many drives of the model as it holds.
            /// </summary>
            public ShelvesReference Containing(DriveRow drive, bool enforceCompatibility = true)
            {
                var shelfModel = this.shelves.Select(s => s.ShelfModelIfKnown).FirstOrDefault();
                int count = shelfModel == null ? 0 : shelfModel.TotalDriveCount;
                return Containing(new[] { new Tuple<DriveRow, int>(drive, count) }, enforceCompatibility);
            }

            /// <summary>
            /// Puts the given number of drives of each model on every shelf. With
            /// enforceCompatibility a drive the platform does not support in the shelf is refused.
            /// On a mirrored system the drives are spread over pools 0 and 1: external shelves
            /// alternate between the pools, an embedded shelf gives each pool half of each model.
            /// </summary>
            public ShelvesReference Containing(IEnumerable<Tuple<DriveRow, int>> drives, bool enforceCompatibility = true)
            {
                var driveCounts = drives.ToList();
                var compatibility = this.builder.CompatibilityInformation;
                bool mirrored = this.builder.StorageSystem.IsMirrored();

                for (int shelfIndex = 0; shelfIndex < this.shelves.Count; shelfIndex++)
                {
                    var shelf = this.shelves[shelfIndex];
                    int position = shelf.Drives.Count;

                    foreach (var driveCount in driveCounts)
                    {
                        if (enforceCompatibility && compatibility != null && shelf.ShelfModelIfKnown != null
                            && !compatibility.SupportedDrivesByShelf[shelf.ShelfModelIfKnown].Contains(driveCount.Item1))
                        {
                            throw new ArgumentOutOfRangeException("drives", string.Format(
                                "Drive with model number {0} is not supported by shelf type {1}.",
                                driveCount.Item1.PartNumber, shelf.ShelfModelIfKnown.ShelfName));
                        }

                        for (int i = 0; i < driveCount.Item2; i++)
                        {
                            int pool = !mirrored ? 0
                                     : shelf.IsEmbedded ? (i < driveCount.Item2 / 2 ? 0 : 1)
                                     : shelfIndex % 2;
                            AddDrive(shelf, driveCount.Item1, position++, pool);
                        }
                    }
                }
                return this;
            }

            private static void AddDrive(Shelf shelf, DriveRow model, int position, int pool)
            {
                int drivesPerCarrier = shelf.ShelfModelIfKnown == null ? 1 : Math.Max(1, shelf.ShelfModelIfKnown.DrivesPerCarrier);
                var drive = new PhysicalDrive(model)
                {
                    Pool = pool,
                    ShelfSlot = position / drivesPerCarrier,
                    PositionInCarrier = position % drivesPerCarrier + 1
                };
                drive.Shelf = shelf;
                drive.Model = shelf.Model;
            }

            public IEnumerator<Shelf> GetEnumerator()
            {
                return this.shelves.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
