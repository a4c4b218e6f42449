/*
 * Holds a process-wide default wait for pending recognition, in milliseconds, that any code can
 * overwrite.
 */
namespace VRModuleLib.Dictation
{
    public class Constants
    {
        public Constants() { }

        public static int RecoPendingWaitTimeDefault = 1000; //in milliseconds

    }
}
