using System.Threading.Tasks;

namespace Ion.Services.Core.Common.AssetGenerator
{
    /// <summary>
    /// Builds the asset sets of a recording span once the archive storage is ready.
    /// </summary>
    public interface ISpanAssetsGenerator
    {
        /// <summary>
        /// Called once the archive storage is initialized; the task tells whether the startup
        /// recovery of unfinished spans succeeded.
        /// </summary>
        Task<bool> OnArchiveStorageInitialized();
    }
}
