namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Hands out the library's engine objects.
    /// </summary>
    public class ComponentFactory
    {
        /// <summary>
        /// Returns a new engine object over the one shared engine; the first call also creates the
        /// engine's objects.
        /// </summary>
        public static IEngineHybrid CreateEngineHybrid()
        {
            return new EngineImpl();
        }
    }
}
