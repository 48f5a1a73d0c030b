using System;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// This interface determines the flow of control of the Synergy Plugin framework as the user triggers an event impacting all Plugins sharing the Synergy Desktop.
    /// 
    /// Any of these approaches can be overridden except the RequestSave.
    /// 
    /// Any exceptions must be suppressed in these interfaces and should state them effects should the recall of any further processing stages in the method
    /// abort.
    /// </summary>
    public interface IControlPlugins
    {
        /// <summary>
        /// This method is the preflight loop of a IpluginHost being closed and all of it's interfaces should be discontinued.  This method is defined to always
        /// return a TRUE value which provides the interface to signal for an abort of the closing operation.  Used when the forceClosing argument is false.
        /// </summary>
        /// <param name="forced">A boolean bit that indicates if the shutdown operation is required and must not be interrupted by returning a false value.</param>
        /// <returns>a boolean value ... TRUE indicates an IpluginHost is not completing it's method and is an indication to interrupt a shutdown operation.</returns>
        bool WarnClosingAndGetCancellation(Boolean forced);

        /// <summary>
        /// This method is the preflight loop asking an IpluginHost if it is prepared to have potentially a lot of new systems added to an existing scenario.
        /// </summary>
        /// <param name="replacing">if true the existing values have been recommended to be removed before the new systems are added</param>
        /// <returns>a boolean value ... TRUE indicates an IpluginHost is not completing it's method and processing of the add systems operation should be terminated.</returns>
        bool RequestAddSystemsAndGetFailure(Boolean replacing);

        /// <summary>
        /// This method is the preflight loop asking an IpluginHost if it is prepared to suspend operations so that the scenario may be saved.
        /// </summary>
        /// <returns>a boolean value ... TRUE indicates an IpluginHost is not completing it's method and processing of the file save operation should be terminated.</returns>
        bool RequestSave();
    }
}
