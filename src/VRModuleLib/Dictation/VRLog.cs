using System;
using System.Diagnostics;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Writes the library's log lines through System.Diagnostics.Trace, so whatever trace
    /// listeners the host program has set up receive them.
    /// </summary>
    internal static class VRLog
    {
        public enum LogType
        {
            Error
        }

        /// <summary>
        /// Writes one line naming the log type, the class and method it comes from, and the
        /// message.
        /// </summary>
        public static void Output(LogType eType, string strClass, string strMethod, string strMessage)
        {
            Trace.WriteLine(String.Format("{0} {1}.{2}: {3}", eType, strClass, strMethod, strMessage));
        }
    }
}
