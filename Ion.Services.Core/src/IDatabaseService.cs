/*
 * Hands out database interfaces by type, constrained to IIonDatabase subtypes.
 */
namespace Ion.Services.Core
{
    public interface IDatabaseService
    {
        T GetInterface<T>() where T : IIonDatabase;
    }
}
