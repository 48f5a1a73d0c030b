/*
 * Produces diagnostic reports when the application hits an exception, and keeps repeated
 * exceptions from producing a flood of them. HandleException is the entry point. It checks each
 * exception against a short list of recent ones and the time of the last report, both kept on the
 * single shared instance. For a new burst it saves a desktop screenshot and a text log, shows a
 * message box, may open a web page, and may end the process. The report text comes from
 * ExceptionToString, the stack-frame formatters, SysInfoToString and a recursive listing of file
 * versions in the application directory, with most sections wrapped in their own try/catch so one
 * failure does not abort the rest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.BootStrap;


namespace GaldaLor.Synergy.BootStrap
{
#pragma warning disable 0168

	/// <summary>
	/// Holds the throttling state for exception reports, so all callers must go through Instance to
	/// share one list, counter and timestamp.
	/// </summary>
	public class SupportUtil
    {
        #region Singleton
        /// <summary>
        /// Created lazily on first access to Instance; objLock guards that creation.
        /// </summary>
        static SupportUtil instance = null;
        static object objLock = new object();

        /// <summary>
        /// Every read takes the lock, so concurrent first callers cannot create two instances with
        /// separate throttling state.
        /// </summary>
        public static SupportUtil Instance
        {
            get
            {
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new SupportUtil();
                    }
                    return instance;
                }
            }
        }
        #endregion //Singleton


        /// <summary>
        /// Raster operation code passed unchanged to BitBlt when copying the screen into the
        /// screenshot bitmap.
        /// </summary>
        private const int SrcCopy = 0x00CC0020;
        /// <summary>
        /// Cap on how many distinct exceptions are remembered within the time window before the
        /// list is reset and a new report is written.
        /// </summary>
        private const int maximumNumberOfRecentExceptions = 3;
        /// <summary>
        /// Exceptions seen in the current burst; IsTheExceptionOneThatWeHaveSeenRecently compares
        /// against these by type name and message.
        /// </summary>
        private List<Exception> recentExceptions = new List<Exception>();
        /// <summary>
        /// Starts at tick zero so the first exception is far outside the 20-second window and
        /// always produces a report.
        /// </summary>
        private DateTime lastHandledExceptionTime = new DateTime(0);
        private Assembly assembly = null;
        /// <summary>
        /// Counts duplicates within the window since the last reset; the 31st forces a fatal report
        /// and process exit.
        /// </summary>
        private int duplicateExceptionCount = 0;
        /// <summary>
        /// Once set, HandleException ignores every later call.
        /// </summary>
        private bool exitingBecauseOfDuplicateExceptions = false;

        #region Screenshot

        /// <summary>
        /// Called with a zero handle, so it returns the device context for the whole screen, which
        /// is the BitBlt source.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr ptr);

        [DllImport("gdi32.dll")]
        static extern bool BitBlt(IntPtr destination, int destX, int destY, int destW, int destH, IntPtr source,
                                  int srcX, int srcY, int rasterOp);

        /// <summary>
        /// Releases the screen device context obtained from GetDC; called in a finally block so it
        /// is not leaked if the copy throws.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr ReleaseDC(IntPtr wnd, IntPtr dc);

        #endregion Screenshot


        /// <summary>
        /// Private so that only Instance creates it. GetEntryAssembly can return null, for example
        /// when hosted by unmanaged code, hence the fallback; the chosen assembly feeds the
        /// codebase, name and version lines of the report.
        /// </summary>
        private SupportUtil()
        {
            assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
            {
                assembly = Assembly.GetCallingAssembly();
            }
        }



        #region IsTheExceptionOneThatWeHaveSeenRecently

        /// <summary>
        /// Linear search that stops at the first entry whose full type name and message both match
        /// under invariant-culture, case-insensitive comparison. It returns false for an empty
        /// list.
        /// </summary>
        private bool IsTheExceptionOneThatWeHaveSeenRecently(string exceptionType, string exceptionMessage)
        {
            bool retVal = false;
            foreach (Exception recentException in this.recentExceptions)
            {
                retVal = StringComparer.InvariantCultureIgnoreCase.Compare(exceptionType, recentException.GetType().FullName) == 0 &&
                         StringComparer.InvariantCultureIgnoreCase.Compare(exceptionMessage, recentException.Message) == 0;
                if (retVal)
                {
                    break;
                }
            }
            return retVal;
        }

        #endregion IsTheExceptionOneThatWeHaveSeenRecently


        #region HandleException

        /// <summary>
        /// Decides whether this exception starts a new report or is throttled. For example, A at
        /// t=0 is outside the window because the timestamp starts at zero, so a report is written.
        /// B at t=5s is new, within range, and the list has room, so B is only recorded. A again at
        /// t=10s is a duplicate, so the counter becomes 1 and the timestamp moves to t=10s. C
        /// arriving more than 20s after that restarts the list and writes a report.
        /// </summary>
        public void HandleException(Exception exception, bool isFatal, bool showMessage, bool exitSynergy)
        {
            // if we are exiting because of duplicate exceptions there is no need to keep handling new exceptions
            if (exitingBecauseOfDuplicateExceptions)
            {
                // Prevents more reports and message boxes while the process is about to be killed.
                return;
            }


            string exceptionString = string.Empty;
            bool actuallyWriteToDisk = false;

            try
            {
                DateTime nowDateTime = DateTime.Now;
                // Measured from the last written report or the last counted duplicate, because
                // both paths update lastHandledExceptionTime.
                double millisecondsSinceLastException = nowDateTime.Subtract(this.lastHandledExceptionTime).TotalMilliseconds;

                string exceptionMessage = string.Empty;
                string exceptionType = string.Empty;

                // Reading Message or the type can itself throw on a damaged exception; the empty
                // strings then take part in the duplicate check.
                try 
                {
                    exceptionMessage = exception.Message;
                    exceptionType = exception.GetType().FullName;
                }
                catch (Exception ) // if we can't get exception.Message just continue
                {
                    exceptionMessage = string.Empty;
                    exceptionType = string.Empty;
                }

                bool isDuplicateExceptionHandling = IsTheExceptionOneThatWeHaveSeenRecently(exceptionType, exceptionMessage);
                // A window of 20 seconds; outside it, even an exact duplicate goes to the else
                // branch and causes the list to be cleared and a fresh report.
                bool isSameExceptionWithinRange = (millisecondsSinceLastException < (20 * 1000)); //20 seconds

                if (isDuplicateExceptionHandling && isSameExceptionWithinRange)
                {
                    // Sliding the timestamp forward means a steady stream of the same exception
                    // keeps the window open indefinitely.
                    this.lastHandledExceptionTime = DateTime.Now; // reset the timer to a later time 

                    this.duplicateExceptionCount = this.duplicateExceptionCount + 1; // increment duplicate counter

                    // if this duplicate counter reaches a limit, just exit synergy
                    if (this.duplicateExceptionCount > 30)
                    {
                        // The overrides below make this final report always write, show its
                        // message and kill the process, whatever the caller passed.
                        this.exitingBecauseOfDuplicateExceptions = true;
                        actuallyWriteToDisk = true;
                        showMessage = true;
                        isFatal = true;
                        exitSynergy = true;
                    }
                }
                else
                {
                    // Distinct exceptions within range are remembered without a report until the
                    // list holds three; a fourth distinct one falls to the else branch.
                    if (isSameExceptionWithinRange && recentExceptions.Count < maximumNumberOfRecentExceptions) // need to keep track of all recent exceptions
                    {
                        recentExceptions.Add(exception); // add exception to the list
                    }
                    else
                    {
                        // Restarting with only this exception means later duplicates are measured
                        // against the new burst alone.
                        recentExceptions.Clear(); //restart the list
                        recentExceptions.Add(exception);
                        this.duplicateExceptionCount = 0;  // reset duplicate counter

                        // Write info to disk and show message box only if its a new set of exceptions
                        actuallyWriteToDisk = true;                    
                    }
                }

                // Suppressed exceptions skip all report building, so they cost only the list
                // check.
                if (actuallyWriteToDisk)
                {
                    try
                    {
                        // build the exception string
                        exceptionString = ExceptionToString(exception);

                        // Loader exceptions are kept in a separate property of this type, so they
                        // are appended explicitly after the normal text.
                        if(exception is ReflectionTypeLoadException)
                        {
                            exceptionString += ReflectionTypeLoadExceptionToString(exception as ReflectionTypeLoadException);
                        }
                    }
                    catch (Exception ex)
                    {
                        // On failure the report still gets written, with this error text in place
                        // of the details.
                        exceptionString = "Error '" + ex.Message + "' while generating exception string";
                    }


                    // This log was likely written because of a thread crash. Since the thread crashed, there likely is 
                    // bad state and we don't want to raise an exception while building the payload. To improve stabily,
                    // Each section of the payload is prepared in it's own try/catch block

                    // generate a file name base with appended type and extension to uniquely identify files
                    string userIdentity = UserIdentity();
                    userIdentity = userIdentity.Replace('\\', '_');

                    var desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    // The timestamp down to hundredths of a second makes the screenshot and log of
                    // one report share a prefix that sorts by time.
                    string filenameBase = string.Format("{0}__{1}__", userIdentity, nowDateTime.ToString("yyyyMMdd_HHmmssff"));
                    string filename1 = string.Format("{0}{1}", filenameBase, "ScreenShot.jpg");
                    string filename2 = string.Format("{0}{1}", filenameBase, "DebugLog.txt");

                    string systemInfo = SysInfoToString(false);
                    // The resource format string receives newline, long date, long time,
                    // screenshot name, log name, type name, exception text and system info as
                    // indices 0 to 7.
                    object[] args = {Environment.NewLine, nowDateTime.ToLongDateString(),
                        nowDateTime.ToLongTimeString(),filename1, filename2, exceptionType, exceptionString, SysInfoToString(false)};
                    string message = string.Format(Properties.Resources.MSG_LOG_EXCEPTION, args);

                    // Appends a path and version line for every exe and dll under the application
                    // directory, including its subdirectories.
                    message += this.GetPluginVersionsDebugString();
                    if (this.exitingBecauseOfDuplicateExceptions)
                    {
                        // Prefixes a header so a forced-exit log can be told apart from an
                        // ordinary one.
                        message = string.Format("Exited GaldaLor Synergy due to Exception overload...{0}{0}{1}", Environment.NewLine, message);
                    }

                    // Take a screenshot
                    try
                    {
                        string path1 = string.Format("{0}\\{1}", desktopPath, filename1);
                        // TakeScreenshotPrivate appends .jpg only if missing; here the name
                        // already ends in ScreenShot.jpg, so it is saved as named.
                        TakeScreenshotPrivate(path1);
                    }
                    catch (Exception ex)
                    {
                        //Nothing should cause a screenshot to throw an exception.
                    }

                    // Write exception information
                    try
                    {
                        string path2 = string.Format("{0}\\{1}", desktopPath, filename2);

                        // Open and write the log
                        FileStream fs = File.Open(path2, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);

                        StreamWriter strWriter = new StreamWriter(fs);
                        strWriter.Write(message);
                        strWriter.Flush();
                        strWriter.Close();
                    }
                    catch
                    {
                    }

                    // From here on exceptionString holds the user-facing message naming both files
                    // rather than the diagnostic text already written to the log.
                    exceptionString = string.Format(isFatal ? Properties.Resources.MSG_FATAL_EXCEPTION : Properties.Resources.MSG_NONFATAL_EXCEPTION,
                        Environment.NewLine, filename1, filename2);
                }
            }
            catch (Exception ex)
            {
                // Any failure in building the report ends up here, and the message box shows this
                // text. actuallyWriteToDisk keeps whatever value it had reached.
                exceptionString = "Error '" + ex.Message + "' occurred while handling exception:  " + exception.ToString();
            }

            // A throttled exception neither shows a message nor ends the process, even if the
            // caller passed showMessage or exitSynergy.
            if (actuallyWriteToDisk)
            {
                // Restarts the 20-second window from the moment the report was finished rather
                // than from when the exception arrived.
                this.lastHandledExceptionTime = DateTime.Now;

                if (showMessage)
                {
                    string msgBoxTitle = isFatal ? Properties.Resources.TITLE_FATAL_EXCEPTION : Properties.Resources.TITLE_NONFATAL_EXCEPTION;
                    // Blocks the calling thread until the user dismisses the box, so the browser
                    // launch and the kill below wait for it.
                    MessageBox.Show(exceptionString, msgBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // To ensure that the track ticket is not opened for IPC and CLI as well, we are checking for the value of development mode.
                if (!BootCommon.Instance.GetDevelopmentMode() && !Debugger.IsAttached)
                {
                    // Runs only outside development mode and without a debugger attached, so
                    // developers are not sent to the web page.
                    Process.Start("https://track.example/Ticket.aspx?pid=38");
                }

                if (exitSynergy)
                {
                    // Kill ends the process at once, without normal shutdown, after the message
                    // box has been closed.
                    Process.GetCurrentProcess().Kill();
                }
            }
        }

        #endregion HandleException

        // Synergy.exe, SynergyPluginBase.dll, PolicyEngine.dll, SRA.dll, etc...
        public string GetPluginVersionsDebugString()
        {
            // Starting point for the recursive version listing; see the overload below for the
            // traversal order.
            DirectoryInfo directoryInfo = new DirectoryInfo(AssemblyUtil.Instance.GetApplicationDirectory());
            return this.GetPluginVersionsDebugString(directoryInfo);
        }

        // Synergy.exe, SynergyPluginBase.dll, PolicyEngine.dll, SRA.dll, etc...
        public string GetPluginVersionsDebugString(System.IO.DirectoryInfo directoryInfo) 
        {
            // Depth-first: executables, then libraries, of this directory, followed by each
            // subdirectory in turn, with every file on its own line.
            string result = this.GetPluginVersionsDebugString(directoryInfo, "*.exe") + this.GetPluginVersionsDebugString(directoryInfo, "*.dll");
            var directories = directoryInfo.GetDirectories();
            foreach (var directory in directories)
            {
                result += this.GetPluginVersionsDebugString(directory);
            }

            return result;
        }

        /// <summary>
        /// Builds one line per file in the form full path, a space, then the version. A file whose
        /// version lookup throws gets "unknown", and a directory whose listing fails contributes
        /// nothing.
        /// </summary>
        public string GetPluginVersionsDebugString(System.IO.DirectoryInfo directoryInfo, string fileSpec)
        {
            string result = string.Empty;
            System.IO.FileInfo[] pluginFiles = null;
            try
            {
                pluginFiles = directoryInfo.GetFiles(fileSpec);
            }
            catch 
            {
            }

            if (pluginFiles != null)
            {
                foreach (System.IO.FileInfo fileInfo in pluginFiles)
                {
                    result = result + fileInfo.FullName.ToString() + " ";
                    try
                    {
                        result = result + AssemblyUtil.Instance.GetAssemblyVersion(fileInfo.FullName.ToString()) + Environment.NewLine;
                    }
                    catch
                    {
                        result = result + "unknown" + Environment.NewLine;
                    }
                }
            }
            return result;

        }
        /// <summary>
        /// The compression argument is used as the JPEG Quality encoder parameter, which is 80 in
        /// this class.
        /// </summary>
        private void BitmapToJPEG(System.Drawing.Bitmap bitmap, string filename, long compression) 
        {
            // get a jpeg ImageCodecInfo 
            System.Drawing.Imaging.ImageCodecInfo jpegICI = GetEncoderInfo("image/jpeg");

            // create an encoderparameters object 
            // with one encoderparameter object in the params array 
            System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
            encoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(
                System.Drawing.Imaging.Encoder.Quality, compression);
            
            // save the bitmap as a JPEG file with quality level compression 
            bitmap.Save(filename, jpegICI, encoderParameters);
        }

        // Returns the image codec with the given mime type
        private System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(string mimeType) 
        {
            // Get image codecs for all image formats 
            System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            
            // Find the correct image codec 
            for (int i = 0; i < codecs.Length; i++)
            {
                // The comparison is exact and case-sensitive; when no encoder matches, null is
                // returned and passed on to Bitmap.Save.
                if (codecs[i].MimeType == mimeType)
                    return codecs[i];
            }
            return null;
        }

        /// <summary>
        /// Copies the screen from its top-left corner into a bitmap as wide as the work area's
        /// right edge and as tall as its bottom edge. It then saves the bitmap as a JPEG and
        /// returns the file name used.
        /// </summary>
        private string TakeScreenshotPrivate(string filename)
        {
            Rect screenBounds = SystemParameters.WorkArea;
            using (System.Drawing.Bitmap screenshot = new System.Drawing.Bitmap((int)screenBounds.Right, (int)screenBounds.Bottom))
            {
                using (System.Drawing.Graphics graphw = System.Drawing.Graphics.FromImage(screenshot))
                {
                    // Both device contexts are released in the finally block, before the Graphics
                    // object is disposed and before the bitmap is saved.
                    IntPtr dw = graphw.GetHdc();
                    IntPtr foreCanvasDC = GetDC(new IntPtr(0));
                    try
                    {
                        BitBlt(dw, 0, 0, (int)screenBounds.Right, (int)screenBounds.Bottom, foreCanvasDC, 0, 0, SrcCopy);
                    }
                    finally
                    {
                        graphw.ReleaseHdc(dw);
                        ReleaseDC(new IntPtr(0), foreCanvasDC);
                    }
                }

                // The check is case-insensitive, so names ending in .JPG or .jpeg are kept as
                // given.
                if ((!filename.ToLower().EndsWith(".jpg")) && (!filename.ToLower().EndsWith(".jpeg")))
                      filename += ".jpg";
                BitmapToJPEG(screenshot, filename, 80L);
            }
            return filename;
        }

        /// <summary>
        /// Each field that can throw is wrapped separately, so a failure replaces just that value
        /// with the error message. Passing true appends the current thread's stack, including the
        /// frames of this class.
        /// </summary>
        private string SysInfoToString(bool includeStackTrace)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Date and Time:         ");
            sb.Append(DateTime.Now);
            sb.Append(Environment.NewLine);

            sb.Append("Machine Name:          ");
            try
            {
                sb.Append(Environment.MachineName);
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);


            sb.Append("IP Address:            ");
            sb.Append(this.GetCurrentIP());
            sb.Append(Environment.NewLine);

            sb.Append("Current User:          ");
            sb.Append(this.UserIdentity());
            sb.Append(Environment.NewLine);

            sb.Append(Environment.NewLine);

            sb.Append("Application Domain:    ");
            try
            {
                sb.Append(AppDomain.CurrentDomain.FriendlyName);
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);

            sb.Append("Assembly Codebase:     ");
            try
            {
                sb.Append(assembly.CodeBase);
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);

            sb.Append("Assembly Full Name:    ");
            try
            {
                sb.Append(assembly.FullName);
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);

            sb.Append("Assembly Version:      ");
            try
            {
                sb.Append(assembly.GetName().Version.ToString());
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);

            sb.Append("Assembly File Date:   ");
            try
            {
                // GetAssemblyFileTime reports DateTime.MaxValue instead of throwing when the file
                // time cannot be read.
                sb.Append(this.GetAssemblyFileTime(assembly).ToString());
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);

            sb.Append(Environment.NewLine);


            if (includeStackTrace)
            {
                sb.Append(this.EnhancedStackTrace(null));
            }


            return sb.ToString();
        }

        /// <summary>
        /// Uses the last write time of the assembly file on disk; DateTime.MaxValue marks a failure
        /// in the report.
        /// </summary>
        private DateTime GetAssemblyFileTime(Assembly assembly)
        {
            try
            {
                return File.GetLastWriteTime(assembly.Location);
            }
            catch
            {
                return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Takes the first address DNS returns for the local host name, which may be IPv4 or IPv6.
        /// When the lookup fails or returns nothing, the loopback literal is reported instead.
        /// </summary>
        private string GetCurrentIP()
        {
            string localIP = string.Empty;
            try
            {
                IPHostEntry host;
                host = Dns.GetHostEntry(Dns.GetHostName());
                if (host != null)
                {
                    if (host.AddressList != null)
                    {
                        if (host.AddressList.Length > 0)
                        {
                            localIP = host.AddressList[0].ToString();
                        }
                    }
                }
            }
            catch
            {
                localIP = string.Empty;
            }

            if (localIP.Length <= 0)
            {
                localIP = "127.0.0.1";
            }

            return localIP;
        }




        /// <summary>
        /// Recurses into the inner exception first, so a chain A wrapping B wrapping C is written
        /// as C, then B, then A, with inner and outer markers between levels.
        /// </summary>
        private string ExceptionToString(Exception exception)
        {
            StringBuilder sb = new StringBuilder();

            if (object.ReferenceEquals(exception.InnerException, null) == false)
            {
                sb.Append("(Inner Exception)");
                sb.Append(Environment.NewLine);
                sb.Append(this.ExceptionToString(exception.InnerException));
                sb.Append(Environment.NewLine);
                sb.Append("(Outer Exception)");
                sb.Append(Environment.NewLine);
            }

            sb.Append("Exception Source:      ");
            try
            {
                sb.Append(exception.Source);
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);

            sb.Append("Exception Type:        ");
            try
            {
                sb.Append(exception.GetType().FullName);
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);

            sb.Append("Exception Message:     ");
            try
            {
                sb.Append(exception.Message);
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);

            sb.Append("Exception Target Site: ");
            try
            {
                // TargetSite can be null, for example for exceptions that were never thrown; the
                // resulting error message is then written as the value.
                sb.Append(exception.TargetSite.Name);
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
            sb.Append(Environment.NewLine);

            try
            {
                sb.Append(this.EnhancedStackTrace(exception));
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }

            sb.Append(Environment.NewLine);

            return sb.ToString();
        }



        /// <summary>
        /// With null it captures the stack at this call, so the trace includes EnhancedStackTrace
        /// itself and its callers. The true argument requests file and line information where
        /// symbols are available.
        /// </summary>
        public string EnhancedStackTrace(Exception exception)
        {
            StackTrace enhancedStackTrace = null;
            int stackFrameCounter = 0;
            StringBuilder sb = new StringBuilder();

            if (exception != null)
            {
                enhancedStackTrace = new StackTrace(exception, true);
            }
            else
            {
                enhancedStackTrace = new StackTrace(true);
            }
            sb.Append(Environment.NewLine);
            sb.Append("---- Stack Trace ----");
            sb.Append(Environment.NewLine);
            // Walks every frame from 0 to FrameCount-1; an empty trace yields just the header and
            // blank lines.
            for (stackFrameCounter = 0; stackFrameCounter <= (enhancedStackTrace.FrameCount - 1); stackFrameCounter++)
            {
                StackFrame stackFrame = enhancedStackTrace.GetFrame(stackFrameCounter);
                MethodBase methodBase = stackFrame.GetMethod();
                sb.Append(this.StackFrameToString(stackFrame));
            }
            sb.Append(Environment.NewLine);

            return sb.ToString();
        }


        private string StackFrameToString(StackFrame stackFrame)
        {
            StringBuilder sb = new StringBuilder();
            int parameterCounter = 0;

            System.Reflection.MemberInfo member = stackFrame.GetMethod();
            sb.Append("   ");
            sb.Append(member.DeclaringType.Namespace);
            sb.Append(".");
            sb.Append(member.DeclaringType.Name);
            sb.Append(".");
            sb.Append(member.Name);

            System.Reflection.ParameterInfo[] parameterInfo = stackFrame.GetMethod().GetParameters();
            sb.Append("(");
            parameterCounter = 0;
            foreach (System.Reflection.ParameterInfo currentParameterInfo in parameterInfo)
            {
                parameterCounter += 1;
                if (parameterCounter > 1)
                {
                    sb.Append(", ");
                }
                sb.Append(currentParameterInfo.Name);
                sb.Append(" As ");
                sb.Append(currentParameterInfo.ParameterType.Name);
            }
            sb.Append(")");
            sb.Append(System.Environment.NewLine);

            sb.Append("       ");
            if (stackFrame.GetFileName() == null || stackFrame.GetFileName().Length == 0)
            {
                // assembly is used here because there can be threading collisions
                sb.Append(Path.GetFileName(assembly.CodeBase));
                sb.Append(": N ");
                // Used when there is no source file information; the native offset is zero-padded
                // to five digits, so 42 appears as 00042.
                sb.Append(string.Format("{0:#00000}", stackFrame.GetNativeOffset()));
            }
            else
            {
                sb.Append(Path.GetFileName(stackFrame.GetFileName()));
                sb.Append(": line ");
                sb.Append(string.Format("{0:#0000}", stackFrame.GetFileLineNumber()));
                sb.Append(", col ");
                sb.Append(string.Format("{0:#00}", stackFrame.GetFileColumnNumber()));
                // The IL part is left out when the runtime cannot determine the offset.
                if (stackFrame.GetILOffset() != StackFrame.OFFSET_UNKNOWN)
                {
                    sb.Append(", IL ");
                    sb.Append(string.Format("{0:#0000}", stackFrame.GetILOffset()));
                }
            }
            sb.Append(System.Environment.NewLine);

            return sb.ToString();
        }

		/// <summary>
		/// Lists only the message of each loader exception, numbered from 1, and returns an empty
		/// string when LoaderExceptions is null.
		/// </summary>
		private string ReflectionTypeLoadExceptionToString(ReflectionTypeLoadException reflectionTypeLoadException)
		{
			StringBuilder stringBuilder = new StringBuilder();
			Exception[] loaderExceptions = reflectionTypeLoadException.LoaderExceptions;
			if (loaderExceptions != null)
			{
				int loaderExceptionNumber = 0;
				loaderExceptions.ToList<Exception>().ForEach(delegate(Exception loaderException)
				{
					// Numbering starts at 1 because loaderExceptionNumber is incremented before it is formatted.
					stringBuilder.Append(string.Format("{0} {1}:", "Loader Exception", ++loaderExceptionNumber));
					stringBuilder.Append(Environment.NewLine);
					stringBuilder.Append(loaderException.Message);
					stringBuilder.Append(Environment.NewLine);
				});
			}
			return stringBuilder.ToString();
		}

        /// <summary>
        /// Prefers the Windows account name and falls back to the environment's domain and user
        /// only when that is empty, which includes when reading it throws.
        /// </summary>
        private string UserIdentity()
        {
            string userIdentity = this.CurrentWindowsIdentity();
            if (!string.IsNullOrEmpty(userIdentity))
            {
                return userIdentity;
            }
            return this.CurrentEnvironmentIdentity();
        }

        private string CurrentWindowsIdentity()
        {
            try
            {
                return WindowsIdentity.GetCurrent().Name;
            }
            catch
            {
            }
            return string.Empty;
        }

        private string CurrentEnvironmentIdentity()
        {
            try
            {
                return Environment.UserDomainName + "\\" + Environment.UserName;
            }
            catch
            {
            }
            return string.Empty;
        }
    }
#pragma warning restore 0168
}
