/*
 * Holds the power, heat, weight and placement figures of one component row in a scenario, and
 * reports changes to Amps, Watts, VA, BTU and Weight through the change-notification interface.
 * ControllerCount either returns a count set from outside or derives one from a StorageSystem held
 * in ComponentId. It uses the controllers' rack numbers when positions were set by hand, and the
 * bound platform's model row otherwise. KiloWattsPerYear is computed from Watts on each read, so
 * it follows any later change to Watts.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    [AutoNotifyPropertyChanged]
    public partial class Environmental
    {
        private decimal amps;
        private decimal watts;
        private decimal va;
        private decimal btu;
        private decimal weight;

        /// <summary>
        /// Only a StorageSystem held here lets ControllerCount derive a value.
        /// </summary>
        public object ComponentId { get; set; }
        /// <summary>
        /// Inside this class the name Type resolves to the nested enum, so this holds one of its
        /// members rather than a System.Type.
        /// </summary>
        public Type ComponentType { get; set; }
        public string Component { get; set; }
        private int? controllerCount;

        /// <summary>
        /// Gives the number of controllers counted together in one enclosure: the count the
        /// calculator set on a controller row, else worked out from a StorageSystem. It is null
        /// otherwise (a string ComponentId names a controller without a known platform).
        /// </summary>
        public int? ControllerCount
        {
            set { controllerCount = value; }
            get
            {
                // A value set explicitly wins over any derived count, including for a
                // StorageSystem.
                if (controllerCount != null)
                    return controllerCount;
                if (ComponentId is StorageSystem)
                {
                    StorageSystem system = ComponentId as StorageSystem;

                    if (ExtendsStorageSystem.IsSingleEnclosure(system))
                        return system.Controllers.Count();

                    // First throws when the system has no controllers, and the second controller
                    // is taken only when the system reports two.
                    Controller controller1 = system.Controllers.First();
                    Controller controller2 = system.HasTwoControllers ? system.Controllers.Last() : null;

                    // With hand-set positions, two controllers share one enclosure only when both
                    // sit in the same rack: racks 2 and 2 give the full count, while racks 2 and 3
                    // give 1.
                    if (IsManualPositioning(system))
                    {
                        if (ControllersUsingSameRackNumber(controller1, controller2))
                            return system.Controllers.Count();
                        else
                            return 1;
                    }
                    else if (system.BoundPlatformIfKnown != null)
                    {
                        // Platforms taller than three rack units, and MetroCluster models, are
                        // counted as one controller per enclosure.
                        if (system.BoundPlatformIfKnown.PlatformModelRow.RackUnits > 3)
                            return 1;

                        if ((system.BoundPlatformIfKnown.PlatformModelRow).IsMetroCluster())
                            return 1;

                        return system.Controllers.Count();
                    }
                    else
                        return system.Controllers.Count();
                }
                return null;
            }
        }

        private bool ControllersUsingSameRackNumber(Controller controller1, Controller controller2)
        {
            int rackNumber1 = controller1.RackNumber;
            // A missing second controller counts as rack 0, so a single controller on a positive
            // rack compares unequal and yields 1.
            int rackNumber2 = controller2?.RackNumber ?? 0;

            if (rackNumber1 == rackNumber2)
                return true;

            return false;
        }

        private bool IsManualPositioning(StorageSystem system)
        {
            // Any positive rack number on the first controller selects the rack comparison, and
            // zero or below falls through to the platform rules.
            if (system.Controllers.FirstOrDefault().RackNumber > 0)
                return true;

            return false;
        }
        public int Quantity { get; set; }
        /// <summary>
        /// These setters raise the change event themselves, while the plain auto-properties below
        /// have no explicit call.
        /// </summary>
        public decimal Amps { get { return amps; } set { amps = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Amps"); } }
        public decimal Watts { get { return watts; } set { watts = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Watts"); } }
        public decimal VA { get { return va; } set { va = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("VA"); } }
        public decimal RackUnits { get; set; }
        public decimal Outlets { get; set; }
        public decimal BTU { get { return btu; } set { btu = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("BTU"); } }
        public decimal Weight { get { return weight; } set { weight = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Weight"); } }
        public string ComponentSite { get; set; }

        /// <summary>
        /// Converts watts to kilowatt-hours over a 365-day year, rounded to two places: 500 W gives
        /// 0.5 × 8760 = 4380.00.
        /// </summary>
        public decimal KiloWattsPerYear => Decimal.Round((Watts / 1000) * 365 * 24, 2);

        public string CabinetName { get; set; }

        public ScenarioModel Model { get; set; }

        public decimal CabinetWeightInSelectedUnit { get; set; }

        public decimal CabinetMaxWeightInSelectedUnit { get; set; }

        public enum Type
        {
            Controller
            , ControllerWithInternalDrives
            , Shelf
            , Switch
            , FCBridge
            , Cabinet
        }
    }
}
