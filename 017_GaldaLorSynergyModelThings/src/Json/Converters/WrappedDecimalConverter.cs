/*
 * Stores any WrappedDecimal subtype in JSON as its raw decimal and rebuilds the subtype from that
 * number through reflection.
 */
using System.Reflection;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Model.Things.Json.Converters {
  
  public class WrappedDecimalConverter<TUnit> : PopulatorBase<TUnit, decimal> where TUnit : WrappedDecimal {

    private readonly ConstructorInfo constructor;

    public WrappedDecimalConverter() {
      // The constructor is looked up once and reused for every read; TUnit needs a public
      // constructor that takes a single decimal.
      constructor = typeof (TUnit).GetConstructor(new[] { typeof(decimal) });
    }

    public override decimal ConvertFieldForJson(TUnit value, IJsonPopulationSettings settings) {
      return value.Value;
    }

    public override TUnit ConvertJsonForField(decimal value, IJsonPopulationSettings settings) {
      // For a unit with Value 2.5, JSON holds 2.5, and reading it invokes new TUnit(2.5m).
      return (TUnit) constructor.Invoke(new object[] {value});
    }
  }
}
