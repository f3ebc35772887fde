namespace Ion.Services.Cloud.Common
{
    using System;
    using System.Threading.Tasks;
    using Ion.Cloud.Client.Interfaces;

    /// <summary>
    /// IBranoZo
    /// </summary>
    public interface IBranoZo
    {
        /// <summary>
        /// Gets the registration pin.
        /// </summary>
        [Obsolete("Obsolete, property.")]
        string Pin { get; }

        /// <summary>
        /// Gets a value indicating whether registration is complete.
        /// </summary>
        [Obsolete("Obsolete, property.")]
        bool RegistrationComplete { get; }

        /// <summary>
        /// Registers an extension asynchronously.
        /// </summary>
        /// <param name="extension">The extension.</param>
        [Obsolete("Obsolete, method.")]
        Task RegisterExtensionAsync(IExtensionProperty extension);

        /// <summary>
        /// Unregisters an extension asynchronously.
        /// </summary>
        /// <param name="extensionId">The extension identifier.</param>
        [Obsolete("Obsolete, method.")]
        Task UnregisterExtensionAsync(string extensionId);
    }
}
