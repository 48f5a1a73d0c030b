using System;

namespace GaldaLor.Synergy.Asup.Fetch
{
    public enum CommandRunnerExceptionStatus
    {
        Unknown,
        ConnectionProblem,
        AuthenticationProblem,
        ClusterProblem,
        TimeoutProblem,
        UnknownProtocol,
        UnknownHost,
        NotAuthorized
    }

    /// <summary>
    /// A command could not be run on a storage system; Status says which part failed.
    /// </summary>
    [Serializable]
    public class CommandRunnerException : Exception
    {
        public CommandRunnerException(CommandRunnerExceptionStatus status, string message, Exception inner = null)
            : base(message, inner)
        {
            Status = status;
        }

        public CommandRunnerExceptionStatus Status { get; private set; }
    }
}
