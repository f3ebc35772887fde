/*
 * Holds the Rinno protocol return-parameter constant Ascii, the character 'H'.
 */
namespace Ion.Services.Core.RinnoProtocol
{
    static class RinnoProtocolReturnParameter
    {
        public const char Ascii = 'H';
    }
}
