/*
 * Class attribute, repeatable and not inherited, whose Of text describes what the marked converter
 * handles, as ManualModelPointerConverter uses it.
 */
using System;

namespace GaldaLor.Synergy.Model.Things.Json {

  [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
  public sealed class ForManualConversionOnlyAttribute : Attribute {
    
    private readonly string of;
    
    public string Of {
      get { return of; }
    }

    public ForManualConversionOnlyAttribute(string of) {
      this.of = of;
    }
  }
}
