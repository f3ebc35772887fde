/*
 * A single switch that turns developer mode on or off.
 */
namespace Ion.Services.Core
{
    public interface IDebugFacade
    {
        void EnableDevMode(bool enable);
    }
}
