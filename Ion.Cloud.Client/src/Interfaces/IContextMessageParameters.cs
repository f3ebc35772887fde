/*
 * Contract for context message parameters that supply their own string form.
 */
namespace Ion.Cloud.Client.Interfaces
{
    public interface IContextMessageParameters
    {
        string ToString();
    }
}
