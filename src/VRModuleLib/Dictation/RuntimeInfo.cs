/*
 * Returns the current speaker name from the shared engine control, or an empty string when that
 * control is null.
 */
using System;

namespace VRModuleLib.Dictation
{
    public class RuntimeInfo : VRModuleLib.Dictation.IRuntimeInfo
    {
        #region IRuntimeInfo implementation

        public String	CurrentSpeaker
        {
            get
            {
                if(DnsShared.DNSEngineControl != null)
                    return DnsShared.DNSEngineControl.Speaker;
                else
                    return "";
            }
        }
        
        #endregion
    }
}
