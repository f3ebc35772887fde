/*
 * Rinno protocol device identifiers; only Device01, with value 1, is defined.
 */
namespace Ion.Services.Core.RinnoProtocol
{
    enum RinnoProtocolDeviceId
    {
        Device01 = 1
    }
}
