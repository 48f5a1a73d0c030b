using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  /// <summary>
  /// Intermediate class for objects that can stop working if needed according to the outcome of an operation performed via a callback stored in the 'TellsMeWhetherToCancel' property.
  /// </summary>
  /// <remarks>
  /// <para>
  /// The goal here is to never abort a thread, since at this point you have no clue what you may be allowing to terminate without cleaning up first. Always leave it up to code (at least, always by the end) to exit a method normally or otherwise perform orderly cleanup before completing method execution.
  /// </para>
  /// </remarks>
  public abstract class WantsToKnowWhetherToCancel : IWantToKnowWhetherToCancel
  {
    /// <summary>
    /// Base for workers that poll a callback and stop on their own rather than having their thread
    /// aborted.
    /// </summary>
    protected WantsToKnowWhetherToCancel() {}

    /// <summary>
    /// Property that holds a pointer to a callback method that will tell this object whether or not it should cancel its current operation.
    /// </summary>
    public Func<bool> TellsMeWhetherToCancel { get; set; }

    /// <summary>
    /// This method calls the callback stored in the 'TellsMeWhetherToCancel' property to determine whether or not the derived class should stop doing whatever it is doing. We don't throw exceptions here because we don't want to abort.
    /// </summary>
    protected bool WeShouldCancel()
    {
      // With no callback set this returns false, so work continues. The callback may run on any
      // thread and is called on every check.
      return TellsMeWhetherToCancel != null && TellsMeWhetherToCancel();
    }
  }
}
