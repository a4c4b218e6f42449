// Stand-in for the DNS engine's COM object DgnVoiceCmd, in memory: a recognized voice command
// raises CommandRecognize, then ActionComplete with the same command number.
using System.Runtime.InteropServices;

namespace DNSTools
{
    [Guid("607FC1B2-70AE-11D1-A49F-00A024A3A678")]
    public class DgnVoiceCmdClass : DgnVoiceCmd
    {
        private int _nCommandId;

        public event DgnActionCompleteEventHandler ActionComplete;
        public event DgnCommandRecognizeEventHandler CommandRecognize;

        public DgnVoiceCmdClass()
        {
            DgnPerson.VoiceCmd = this;
        }

        /// <summary>
        /// The command's action is the command itself; it has no list words.
        /// </summary>
        internal void Recognize(string strCommand)
        {
            string strAction = strCommand;
            int nID = ++_nCommandId;
            DgnStrings listResults = null;
            bool bAborted = false;

            if (CommandRecognize != null)
                CommandRecognize(ref strCommand, ref nID, ref strAction, ref listResults);
            if (ActionComplete != null)
                ActionComplete(ref nID, ref bAborted);
        }
    }
}
