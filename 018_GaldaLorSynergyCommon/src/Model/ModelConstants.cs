namespace GaldaLor.Synergy.Common.Model
{
    /// <summary>
    /// The model constants. If these constants are modified, don't forget to dig around
    /// the code base. Due to time constraints, they are hard coded on some place. 
    /// </summary>
    public static class ModelConstants
    {
        /// <summary>
        /// Each value is a separate bit (1, 2, 4, 8), so the flags can be OR-ed together; for
        /// example, 1|8 gives 9.
        /// </summary>
        public static readonly short RIGHTS_FLAG = 2;
        public static readonly short CAPABILITY_FLAG = 1;
        public static readonly short CLAIM_FLAG = 4;
        public static readonly short ENTITLEMENT_FLAG = 8;
    }
}
