using System;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// What the engine is running with at the moment.
    /// </summary>
    public interface IRuntimeInfo
    {
        /// <summary>
        /// The name of the speaker the engine has open.
        /// </summary>
        String CurrentSpeaker { get; }
    }
}
