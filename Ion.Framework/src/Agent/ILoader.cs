namespace Ion.Agent
{
    /// <summary>
    /// The program that launched the agent through IonAgent.Launch. The agent calls Shutdown once
    /// its services are stopped, so the program can release what it holds before Launch returns.
    /// </summary>
    public interface ILoader
    {
        /// <summary>
        /// Called by IonAgent.Stop after the service manager is disposed.
        /// </summary>
        void Shutdown();
    }
}
