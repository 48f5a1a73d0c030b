/*
 * Holds one component row of an environmental report: an untyped identifier and its runtime type,
 * then quantity and electrical, cooling, rack, weight and yearly energy figures, mostly kept as
 * text.
 */
namespace GaldaLor.Synergy.MyPortfolio.Model
{
    public class EnvironmentalReport
    {
        public object ComponentId { get; set; }
        public System.Type ComponentType { get; set; }
        
        public string Component { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no controller count.
        /// </summary>
        public int? ControllerCount { get; set; }
        public int Quantity { get; set; }
        public string Amps { get; set; }
        public string Watts { get; set; }
        public string VA { get; set; }
        public string RackUnits { get; set; }
        public string Outlets { get; set; }
        public string BTU { get; set; }
        public string Weight { get; set; }
        public string KilowattsPerYear { get; set; }
    }
}
