/*
 * Byte values of the keyboard protocol: STX and ETX frame every packet, letter codes name the
 * packet types, and BlankCode and the flicker digits fill the trailer of LCD frames.
 */
namespace Ion.Services.Ports.PtzKeyboard
{
    public class WVCU980Markers
    {
        public const byte StartCode = 0x02;
        public const byte EndCode = 0x03;

        public const byte AbnormalityNotif = (byte)'$';
        public const byte LinkCode = (byte)'@';
        public const byte PushSwitch = (byte)'A';
        public const byte Joystick = (byte)'B';
        public const byte SpecialPlaybackSwitch = (byte)'C';
        /// <summary>
        /// LCD line codes, sent by SendLcdInfo as the second byte of each 29-byte frame.
        /// </summary>
        public const byte LcdInfo1 = (byte)'a';
        public const byte LcdInfo2 = (byte)'b';
        public const byte LedInfo = (byte)'d';
        public const byte BuzzerInfo = (byte)'e';
        public const byte HardReset = (byte)'z';
        public const byte BlankCode = (byte)0xFE;

        public const byte NoFlicker      = (byte)'0';
        public const byte FlickerWhite25 = (byte)'1';
        public const byte FlickerWhite50 = (byte)'2';
        public const byte FlickerWhite75 = (byte)'3';
        public const byte FlickerWhite100= (byte)'4';
        public const byte FlickerBlack25 = (byte)'5';
        public const byte FlickerBlack50 = (byte)'6';
        public const byte FlickerBlack75 = (byte)'7';
        public const byte FlickerBlack100= (byte)'8';      
    }
}
