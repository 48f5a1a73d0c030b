namespace GaldaLor.Synergy.Common.Model
{
    /// <remarks>
    /// NOTE REGARDING CHANGES OF THIS CLASS:
    /// Adding new members is okay, as long as a new member is NOT REQUIRED.
    /// Don't remove or rename members, this will break the serialize-deserialize cycle.
    /// Don't change the types of the members. This will break the serialize-deserialize cycle.
    /// </remarks>
    /// 
    public enum EntitlementState
    {
        /// <summary>
        /// The values are set explicitly and saved in data. Anything at zero or below counts as a
        /// state other than Valid.
        /// </summary>
        Valid = 1,
        Missing = 0,
        Expired = -1,
        NoBase = -2,
        Poison = -3
    }
}
