namespace Ion.Services.Core.Common
{
    /// <summary>
    /// The parameter is inverted: true disables shutdown.
    /// </summary>
    public interface IPowerControlFacade
    {
        /// <summary>
        /// enable or disable shutdown
        /// </summary>
        /// <param name="disable">true disables shutdown, false enables shutdown.</param>
        bool SetShutdownDisable(bool disable);
    }
}
