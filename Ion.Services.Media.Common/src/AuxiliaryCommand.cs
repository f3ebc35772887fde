/*
 * Lists the six aux and wiper commands that IDecoderUIController.SendAuxiliaryCommandForTile sends
 * to a tile.
 */
namespace Ion.Services.Media.Common
{
    public enum AuxiliaryCommand
    {
        Aux1On,
        Aux2On,
        Aux1Off,
        Aux2Off,
        WiperOn,
        WiperOff
    }
}
