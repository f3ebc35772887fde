/*
 * Contract for a configuration identified by a category id string.
 */
namespace Ion.Cloud.Client.Interfaces
{
    public interface IConfiguration
    {
        string CategoryId { get; }

        string ToString();
    }
}
