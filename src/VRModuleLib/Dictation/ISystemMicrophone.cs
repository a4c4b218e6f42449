namespace VRModuleLib.Dictation
{
    /// <summary>
    /// The machine's recording microphone.
    /// </summary>
    public interface ISystemMicrophone
    {
        /// <summary>
        /// True mutes every recording line; false gives the lines their volumes back.
        /// </summary>
        bool Mute { set; }
    }
}
