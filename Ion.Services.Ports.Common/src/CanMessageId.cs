/*
 * Pairs a CAN identifier with a flag that marks it as extended.
 */
namespace Ion.Services.Ports.Common
{
    public class CanMessageId
    {
        public uint Id { get; set; }
        public bool IsExtended { get; set; }
    }
}
