/*
 * Read-only carrier identity: name, an int Mcc and a string Mnc.
 */
namespace Ion.Services.Core.Common
{
    public interface ICarrierInfo 
    {
        string Name { get; }
        int Mcc { get; }
        string Mnc { get; }
    }
}
