using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Building
{
    /// <summary>
    /// Sets up the Storage Systems that need MetroCluster components. 
    /// 
    /// This includes setting up the proper connections and switches needed for the storage system to operate.
    /// </summary>
    public class MetroClusterBuilder : StorageSystemBuilder
    {
        /// <summary>
        /// Initializes a new instance of the MetroClusterBuilder class.
        /// </summary>
        public MetroClusterBuilder()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the MetroClusterBuilder class.
        /// </summary>
        public MetroClusterBuilder(StorageSystem system)
            : base(system)
        { }

        /// <summary>
        /// Sets up the switches for each side.
        /// </summary>
        /// <param name="switchModel">The SwitchRow that will be used to create the FC switches.</param>
        /// <param name="controller">The controller that will use the switches.</param>
        public void WithFCSwitches(SwitchRow switchModel, Controller controller)
        {
            SwitchBuilder builder = new SwitchBuilder();

            // Each controller gets exactly two switches, named after it, e.g. controller "c1"
            // gives "c1_sw1" and "c1_sw2".
            for (int i = 1; i <= 2 ; i++)
            {
                builder.CreateSwitch((ScenarioModel)StorageSystem.Model, switchModel);
                // The switch takes the controller's site, which lets the cabling steps group
                // switches by site.
                builder.Switch.Site = controller.GetSite();
                builder.Switch.Name = string.Format("{0}_sw{1}", controller.Name, i);
                builder.Switch.StorageSystem = controller.StorageSystem;   
            }
        }



        /// <summary>
        /// Sets up the switches for each side.
        /// </summary>
        /// <param name="switchModel">The SwitchRow that will be used to create the FC switches.</param>
        public MetroClusterBuilder WithFCSwitches(SwitchRow switchModel)
        {
            // One switch pair is created per controller, so two controllers give four switches.
            // This returns the builder for chaining.
            foreach (Controller controller in StorageSystem.Controllers)
            {
                WithFCSwitches(switchModel, controller);
            }
            return this;
        }

        /// <summary>
        /// Adds the Card that is used for MetroCluster.
        /// </summary>
        public MetroClusterBuilder WithFCVICard()
        {
            // This must run before BuildFCVICable, because that step needs the card's ports on the
            // controllers.
            AddFCVICardToPreferredSlotIfAvailable();
            return this;
        }

        /// <summary>
        /// Sets up the FC/VI cables
        /// </summary>
        /// <param name="switchPortIndentifier">The Switch Port Identifier</param>
        public MetroClusterBuilder BuildFCVICable(string switchPortIndentifier = "0")
        {
            CableBuilder cableBuilder = new CableBuilder((ScenarioModel)StorageSystem.Model);


            foreach (Controller controller in StorageSystem.Controllers)
            {
                // Only physical ports flagged InfiniBand are used as the controller end of the
                // FC/VI cable.
                IEnumerable<PhysicalPortBase> ports = from p in controller.Ports.OfType<PhysicalPortBase>()
                                                      where p.Type.HasFlag(PortType.FCVI)
                                                      select p;

                IEnumerable<Switch> switches = from s in StorageSystem.Switches
                                               where s.Site == controller.Site
                                               select s;

                int portCounter = 0;

                // The k-th InfiniBand port of the controller goes to the k-th switch at the
                // controller's site.
                foreach (Switch switch1 in switches)
                {
                    PhysicalPortBase switchPort = (from p in switch1.Ports.OfType<PhysicalPortBase>()
                                                   where p.PortIdentifier == switchPortIndentifier
                                                   select p).FirstOrDefault();

                    // A switch with no matching port, or beyond the number of InfiniBand ports,
                    // gets no cable. The counter still advances, so the pairing by position does
                    // not shift.
                    if (switchPort != null && ports.Count() > portCounter)
                    {
                        // Cables that compete for either end are removed first, so each port ends
                        // up with only this cable.
                        cableBuilder.DeleteCompetingCables(switchPort, ports.ElementAt(portCounter));
                        CableBuilder.BuildCable(switchPort, ports.ElementAt(portCounter));
                    }

                    portCounter++;
                }
            }

            return this;
        }

        /// <summary>
        /// Sets up the ISL cables
        /// </summary>
        /// <param name="switchPortIndentifier">The Switch Port Identifier</param>
        public MetroClusterBuilder BuildISLCable(string switchPortIndentifier = "4")
        {
            CableBuilder cableBuilder = new CableBuilder((ScenarioModel)StorageSystem.Model);
            // Switches with no site are left out, so they never get an ISL. The result maps each
            // site to its set of switches.
            var sites = StorageSystem.Switches.Where(s => s.Site != null).GroupBy(s => s.Site).ToDictionary(group => group.Key, group => ExtendsIEnumerableOfT.ToHashSet(group));

            //two sites
            if (sites.Count == 2)
            {
                KeyValuePair<Site, HashSet<Switch>> site1 = sites.ElementAt(0);

                //2 switches in the first site.
                if (site1.Value.Count == 2)
                {
                    KeyValuePair<Site, HashSet<Switch>> site2 = sites.ElementAt(1);

                    //2 switches in the second site.
                    if (site2.Value.Count == 2)
                    {
                        // The i-th switch of the first site is paired with the i-th switch of the
                        // second, so two ISLs are made, each through the given port (default "4").
                        // This runs only when there are exactly two sites with exactly two
                        // switches each; any other layout makes no ISLs.
                        for (int i = 0; i < 2; i++)
                        {
                            KeyValuePair<Site, HashSet<Switch>> sw1 = sites.ElementAt(0);
                            IEnumerable<PhysicalPortBase> sw1Ports = sw1.Value.ElementAt(i).Ports.OfType<PhysicalPortBase>();
                            PhysicalPortBase sw1Port = (from p in sw1Ports
                                                        where p.PortIdentifier == switchPortIndentifier
                                                        select p).FirstOrDefault();

                            IEnumerable<PhysicalPortBase> sw2Ports = sites.ElementAt(1).Value.ElementAt(i).Ports.OfType<PhysicalPortBase>();
                            PhysicalPortBase sw2Port = (from p in sw2Ports
                                                        where p.PortIdentifier == switchPortIndentifier
                                                        select p).FirstOrDefault();

                            // A pair is skipped when either switch lacks the port, and the other
                            // pair is still tried.
                            if (sw1Port != null && sw2Port != null)
                            {
                                cableBuilder.DeleteCompetingCables(sw1Port, sw2Port);
                                CableBuilder.BuildCable(sw1Port, sw2Port);
                            }
                        }
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Sets up the Required Licenses
        /// </summary>
        public MetroClusterBuilder WithRequiredLicenses()
        {
            // These three licences are added every time this method is called.
            WithLicense("syncmirror_local", "XXXXXXX");
            WithLicense("cf", "XXXXXXX");
            WithLicense("cf_remote", "XXXXXXX");

            return this;
        }

        /// <summary>
        /// Gets the compatible card to be used with the ports.
        /// This method picks the first available card that contains the words FC/VI in it and if there is one that also contains MetroCluster it will return it.
        /// </summary>
        /// <returns>the CardRow to use.</returns>
        private BoundPlatformOSCardRow GetCompatibleFCVICard()
        {
            var availableCards = new DetermineSupportedPCICards(StorageSystem.BoundPlatformIfKnown).GetAllSupportedPCICards();
            var fcviCards = availableCards.Where(card => card.CardRow.PartDescription.Contains("FC/VI"));
            var metroclusterCards = fcviCards.Where(card => card.CardRow.PartDescription.Contains("MetroCluster"));

            // A FC/VI card that also mentions MetroCluster wins over any other FC/VI card. The
            // method returns null when no supported card mentions FC/VI.
            if (metroclusterCards.Any())
            {
                return metroclusterCards.First();
            }
            else
            {
                return fcviCards.FirstOrDefault();
            }
        }

        /// <summary>
        /// If there is a compatible card in the PreferredSlot then it will be added there.
        /// </summary>
        private void AddFCVICardToPreferredSlotIfAvailable()
        {
            BoundPlatformOSCardRow cardRow = GetCompatibleFCVICard();
            if(cardRow != null)
            {
                // The preferred slot is looked up for the first controller only, and that slot is
                // used for every controller. First() throws when the system has no controllers.
                BoundPlatformOSCardSlotPrefsRow slotPrefs =
                    cardRow.GetPreferredSlot(StorageSystem.Controllers.First());
                // With no slot preference, no card is added to any controller.
                if (slotPrefs != null)
                {
                    CreateFCVICard(cardRow.CardRow, slotPrefs.SlotNumber);
                }
            }
        }

        /// <summary>
        /// Creates a Card in both controllers.
        /// </summary>
        /// <param name="cardRow">The CardRow to use to build the Card.</param>
        /// <param name="slot">The Slot to place the card.</param>
        private void CreateFCVICard(CardRow cardRow, int slot)
        {
            // A null card row adds nothing.
            if (cardRow != null)
            {
                foreach (Controller controller in StorageSystem.Controllers)
                {
                    // The same card model goes into the same slot of every controller.
                    CardBuilder.CreateNewCardWithPorts(controller, cardRow, slot);
                }
            }
        }
    }
}
