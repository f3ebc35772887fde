namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Hands out typed handles to the database operations.
    /// </summary>
    public interface IDatabaseService
    {
        /// <summary>
        /// Gets handle to the database service
        /// </summary>
        /// <typeparam name="T">Database interface type</typeparam>
        /// <returns>instance of T</returns>
        T GetInterface<T>() where T : IIonDatabase;
    }
}
