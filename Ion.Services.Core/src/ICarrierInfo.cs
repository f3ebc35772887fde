/*
 * Read-only carrier name with Mcc and Mnc, typed as in IApnInfo.
 */
namespace Ion.Services.Core
{
    public interface ICarrierInfo
    {
        string Name { get; }
        int Mcc { get; }
        string Mnc { get; }
    }
}
