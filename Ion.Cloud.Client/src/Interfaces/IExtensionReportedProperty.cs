/*
 * Reported extension state, made of the desired fields plus a status string.
 */
namespace Ion.Cloud.Client.Interfaces
{
    public interface IExtensionReportedProperty : IExtensionDesiredProperty
    {
        string Status { get; }
    }
}
