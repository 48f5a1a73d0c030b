/*
 * Represents a card installed in a controller slot within a scenario. The card does not store its
 * ports: DeclareIndexes registers an index of every PhysicalPortBase whose Card is this card, and
 * Ports reads that index. Registration must therefore happen before Ports, Clear, Delete or JSON
 * saving is used. Deletion clears the ports, and on a Host also the initiators addressed through
 * them, then detaches the controller. JSON saving and loading extend the base state with a "ports"
 * array.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using PostSharp.Extensibility;

namespace GaldaLor.Synergy.Model.Things
{
    [HasInheritedAttribute]
    [Serializable]
    public class Card : BelongsToScenario, IWantToRegisterIndexes
    {
        /// <summary>
        /// Null until DeclareIndexes runs; the index is evaluated only on its first read.
        /// </summary>
        [NonSerialized] private Lazy<INotifiableCollection<PhysicalPortBase>> _ports;

        public Card()
        {
            InitializeAspects();
            PartNumberMask = string.Empty;
            // Slot starts at -1, distinct from slot 0, which ToString shows as the motherboard.
            Slot = -1;
        }

        [AutoJson.FieldName("_description")]
        [AutoNotifyPropertyChanged] 
        public string Description { get; set; }

        [AutoJson.Ignore]
        [AutoNotifyPropertyChanged]
        public string SerialNumber { get; set; }

        [AutoJson.Ignore]
        [AutoNotifyPropertyChanged]
        public string FirmwareVersion { get; set; }

        [AutoNotifyPropertyChanged]
        public IHaveCards Controller
        {
            get { return controller; }
            // The change is raised only when the value differs, and the previous controller is
            // passed along with it.
            set { var originalValue = controller; controller = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Controller", originalValue); }
        }
        private IHaveCards controller;

        [AutoJson.FieldName("part_number")]
        [AutoNotifyPropertyChanged]
        public string PartNumberMask { get; set; }

        [AutoJson.FieldName("slot")]
        [AutoNotifyPropertyChanged]
        public int Slot { get; set; }

        public INotifiableCollection<PhysicalPortBase> Ports { get { return _ports.Value; } }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
             _ports = registry.DeclareIndex<PhysicalPortBase>(this, port => port.Card == this);
        }

        public void Clear()
        {
            if (Controller is Host)
            {
                var host = Controller as Host;
                var initiators = host.Initiators;
                // Initiators whose address provider is one of this card's ports are deleted before
                // the ports themselves.
                initiators.Where(i => Ports.Contains(i.AddressProvider)).DeleteAll();
            }
            Ports.DeleteAll();
        }

        public override void Delete()
        {
            Clear();
            Controller = null;
            base.Delete();
        }

        public override string ToString()
        {
            string controllerDescription = Controller == null ? "loose" : Controller.ToString();
            // A controller "h1" with slot 0 gives "h1:motherboard"; no controller with slot 3
            // gives "loose:3".
            string cardSlot = Slot == 0 ? "motherboard" : Slot.ToString();
            return string.Format("{0}:{1}", controllerDescription, cardSlot);
        }

        /// <summary>
        /// Returns the card's slot as a description of where this card is installed.
        /// This value is used as part of the name/id of this card's ports
        /// </summary>
        /// <returns>A string description of where this card is installed</returns>
        public string GetCardIdentifierComponentForPortName()
        {
            return String.Format("{0}", Slot);
        }

        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.SaveStateToJsonObject(json, settings);
            json["ports"] = AutoJson.SaveChildrenToJsonArray(_ports.Value.ToList(), settings);
        }

        public override void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.LoadStateFromJsonObject(json, settings);
            // Each loaded port is created with Card already set to this card, so it matches the
            // Ports index predicate.
            AutoJson.LoadChildrenFrom(json, "ports", () => new PhysicalBlockPort {Card = this}, settings);
        }
    }
}
