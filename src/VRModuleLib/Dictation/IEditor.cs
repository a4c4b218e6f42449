namespace VRModuleLib.Dictation
{
    /// <summary>
    /// The caller's editor that dictation goes into. The caller hands it to Speaker.Open; the
    /// library keeps it and calls nothing on it.
    /// </summary>
    public interface IEditor
    {
    }
}
