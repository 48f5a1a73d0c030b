namespace GaldaLor.Synergy.Asup.Parsing.SanityChecks
{
    /// <summary>
    /// This is the base for the checks of one kind of parsed row (the SUT). A failure is recorded
    /// with the parent and the check carries on; the parent refuses the result once every row
    /// has been checked.
    /// </summary>
    public abstract class SanityChecksOneAspect<T>
    {
        public SanityChecksAsupParsingResults Parent { get; set; }

        public T SUT { get; set; }

        public abstract void Check();

        protected void Fail(string format, params object[] args)
        {
            Parent.AddFailure(format, args);
        }
    }
}
