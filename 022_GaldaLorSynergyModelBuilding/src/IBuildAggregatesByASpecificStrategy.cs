/*
 * Defines the contract for one pluggable layout strategy. A strategy names itself for menus, then
 * uses the shared context to report whether it applies and how strongly to prefer it. It then adds
 * aggregates to that context without validating the result.
 */
namespace GaldaLor.Synergy.Model.Building
{
  /// <summary>
  /// The default of true for needsDedicatedRootAggregates applies only to calls made through this
  /// interface type. A call made through an implementing class uses that class's own default, if it
  /// declares one.
  /// </summary>
  public interface IBuildAggregatesByASpecificStrategy
  {
    /// <summary>
    /// A Strategy provides a ShortIdentifier and a Name that can be used in menu creation to identify the strategy.
    /// </summary>
    string ShortIdentifier { get; }

    string Name { get; }

    /// <summary>
    /// Given the context for the current system target, determine whether the Strategy can be applied now.
    /// </summary>
    /// <returns>true if the Strategy can be applied</returns>
    bool IsAvailableFor(IProvideAggregateBuildingContext context);

    /// <summary>
    /// Strategies have a priority level that indicates which one we want to try first.  (Higher value is better.)
    /// </summary>
    int PriorityWhenAvailable { get; }

    /// <summary>
    /// This will add aggregates to the context if it can.  However it should not validate the end result; someone else
    /// will do that.
    /// </summary>
    /// <param name="context">a class that we can ask for info about the system, but only the builder actions should call this method.</param>
    void FillWithAggregates(IProvideAggregateBuildingContext context, bool needsDedicatedRootAggregates = true);
  }
}
