/*
 * Turns one storage system into a cabinet entry. The constructor that takes a StorageSystem first
 * totals the rack units of its controllers and shelves, then works out the cabinet count from that
 * total, then builds a name from the controller names. The order matters because CalculateCabinets
 * reads the rackUnits field that CalculateRackUnits fills. The parameterless constructor leaves
 * every value at its default for setting through the properties.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
    [AutoNotifyPropertyChanged]
    public class CabinetPlaceholder
    {
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public object ComponentId
        {
            get { return componentId; }
            set { componentId = value; }
        }

        public Type ComponentType
        {
            get { return componentType; }
            set { componentType = value; }
        }

        public string Component
        {
            get { return component; }
            set { component = value; }
        }

        public int RackUnits
        {
            get { return rackUnits; }
            set { rackUnits = value; }
        }

        public int SystemCabinets
        {
            get { return cabinets; }
            set { cabinets = value; }
        }

        private int cabinets;
        private int rackUnits;
        private string name;
        private StorageSystem ss;
        private object componentId;
        private Type componentType;
        private string component;

        public CabinetPlaceholder()
        {
        }

        public CabinetPlaceholder(StorageSystem system)
        {
            ss = system;
            CalculateRackUnits();
            CalculateCabinets();
            GenerateName();
        }
        void CalculateRackUnits()
        {
            if (ss.BoundPlatformIfKnown != null)
            {

                // The platform's rack units are added once per controller, so two controllers on a
                // 3U platform add 6. If no platform is bound, controllers add nothing.
                foreach (Controller controller in ss.Controllers.ToList())
                {
                    rackUnits += ss.BoundPlatformIfKnown.PlatformModelRow.RackUnits;
                }
            }

            foreach (Shelf shelf in ss.Shelves.ToList())
            {
                // Shelves whose model is unknown add no rack units.
                if (shelf.ShelfModelIfKnown != null)
                {
                    rackUnits += shelf.ShelfModelIfKnown.RackUnits;
                }
            }
        }

        void CalculateCabinets()
        {
            ScenarioModel sm = ss.Model as ScenarioModel;

            // Falls back to 42 units when the model is not a ScenarioModel or has no preferred
            // cabinet. The cast to double avoids integer division: 50 units in a 42-unit cabinet
            // gives 1.19, which rounds up to 2, while 0 units gives 0.
            int cabinetRackUnits = sm != null && sm.PreferredCabinet != null ? sm.PreferredCabinet.RackUnits : 42;

            cabinets = (int)Math.Ceiling(((double)rackUnits / cabinetRackUnits));
        }

        void GenerateName()
        {
            // Two controllers give "first/second"; otherwise the first controller's name is used,
            // and ElementAt throws if there are no controllers.
            if (ss.HasTwoControllers)
            {
                name = string.Format("{0}/{1}", ss.Controllers.ElementAt(0).Name, ss.Controllers.ElementAt(1).Name);
            }
            else
            {
                name = ss.Controllers.ElementAt(0).Name;
            }
        }
    }
}
