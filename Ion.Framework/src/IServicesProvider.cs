namespace Ion.Framework
{
    /// <summary>
    /// Represents a services provider interface.
    /// </summary>
    public interface IServicesProvider
    {
        /// <summary>
        /// Identifier of the services provider.
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// Gets called by the rack to register a services provider.
        /// During this stage, the provider can register other services
        /// using the <see cref="IRack.RegisterService"/>
        /// </summary>
        void RegisterServices();

        /// <summary>
        /// Gets called by the rack to unregister the services provider and all provided services.
        /// </summary>
        /// <param name="identifier">unique identifer of the provider</param>
        void UnregisterService(string identifier);
    }
}
