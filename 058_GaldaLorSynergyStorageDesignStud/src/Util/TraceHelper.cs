/*
 * Lists the methods on the current call stack and condenses a few of them into a readable caller
 * chain for diagnostic output.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public static class TraceHelper
    {
        public static MethodBase[] GetCallers()
        {
            // A stack trace of the calling methods.
            //2: specifies the number of frames to skip.
            var stackTrace = new StackTrace(2);
            // Skipping 2 frames drops GetCallers itself and whichever method called it, so the
            // first element is that method's caller.
            return stackTrace.GetFrames().Select(frame => frame.GetMethod()).ToArray();
        }

        public static string GetCallerSummary()
        {
            // When called from here, the first element is this method's own caller, and Skip(1)
            // drops it. At most 5 further frames are kept, then reversed so the outermost comes
            // first, for example "A.Run => B.Save".
            IEnumerable<MethodBase> callers = GetCallers().Skip(1);
            IEnumerable<string> nameSequence =
                (  from m in callers
                   select string.Format("{0}.{1}", m.DeclaringType.Name, m.Name)).Take(5).Reverse();
            return string.Join(" => ", nameSequence);
        }
    }
}
