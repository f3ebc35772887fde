/*
 * Declares a lookup that returns a service by its string identifier.
 */
namespace Ion.Framework
{
    public interface IServiceDirectory {
        IService GetService(string identifier);
    }
}
