namespace GaldaLor.Synergy.Common.Utility
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A helper class for getting the "openas" dialog for executables
    /// </summary>
    /// <example>
    /// Usage:
    ///     try {
    ///         Win32Helper.ShowOpenWithDialog(executable_full_path);
    ///     } catch(Win32Exception w32ex){
    ///         if(w32ex.NativeErrorCode != 1223){
    ///             // An error occured *other* than it being cancelled by the user.
    ///             throw;
    ///         }
    ///     }
    /// </example>
    public static class Win32Helper
    {
        /// <summary>
        /// SetLastError lets the caller read the shell's error code through
        /// Marshal.GetLastWin32Error after the call.
        /// </summary>
        [DllImport("shell32.dll", SetLastError = true)]
        private static extern bool ShellExecuteEx(ref ShellExecuteInfo shellExecInfo);
        
        ///<summary>
        ///The window should be restored to its normal state.
        ///If the window is minimized or maximized, the system restores it to its original size and position.
        ///An application should specify this flag when restoring a minimized window.
        ///</summary>
        private const uint SWNORMAL = 0x00000001;

        /// <summary>
        /// Shows the OpenWith dialog - and starts that application on successful selection.
        /// </summary>
        /// <param name="fileName"></param>
        /// <exception cref="Win32Exception">if user cancelled: Win32Exception.NativeErrorCode will equal to 1223</exception>
        public static void ShowOpenWithDialog(string fileName)
        {
            ShellExecuteInfo sei;

            sei = new ShellExecuteInfo();
            // Size must hold the structure's byte size for the shell to accept it. It is set from
            // the struct instance just created.
            sei.Size = Marshal.SizeOf(sei);
            // The "openas" verb asks the shell for the Open With dialog for File rather than
            // opening it.
            sei.Verb = "openas";
            sei.File = fileName;
            sei.Show = SWNORMAL;

            if (!ShellExecuteEx(ref sei))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }
    }
}
