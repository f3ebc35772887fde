namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Switches development mode on and off.
    /// </summary>
    public interface IDebugFacade
    {

        /// <summary>
        /// Enable/Disable development mode.
        /// </summary>
        /// <param name="enable">Is development mode enabled.</param>
        void EnableDevMode(bool enable);
    }
}
