namespace GaldaLor.Synergy.Model.Validation
{
  public static class Constants
  {
    /// <summary>
    /// This value is passed as a property name in message when one part is added to a component.
    /// </summary>
    public static string PartAdded = "\0ADDED\0"; //DO NOT CHANGE - this is hard-coded in Model.Building!

    /// <summary>
    /// This value is passed as a property name in message when one part is removed from component.
    /// </summary>
    public static string PartRemoved = "\0REMOVED\0"; //DO NOT CHANGE - this is hard-coded in Model.Building!
  }
}
