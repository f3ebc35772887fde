/*
 * Fixed lists of allowed serial-port settings held as static read-only fields: line modes, baud
 * rates from 300 to 921600, data bits 5 to 8, stop bits, parity names and one handshake value.
 */
namespace Ion.Services.Ports
{
    public class ModeSupportedValues
    {
        public static readonly string Rs232 = "Rs232";
        public static readonly string Rs422 = "Rs422";
        /// <summary>
        /// Values use a hyphen where field names use an underscore, so Rs485_2 holds "Rs485-2".
        /// </summary>
        public static readonly string Rs485_2 = "Rs485-2";
        public static readonly string Rs485_4 = "Rs485-4";
    }

    public class BaudRateSupportedValues
    {
        /// <summary>
        /// Numeric names start with an underscore because C# identifiers cannot begin with a digit;
        /// being static readonly rather than const, each is read at run time instead of copied into
        /// callers.
        /// </summary>
        public static readonly int _300 = 300;
        public static readonly int _600 = 600;
        public static readonly int _1200 = 1200;
        public static readonly int _2400 = 2400;
        public static readonly int _4800 = 4800;
        public static readonly int _9600 = 9600;
        public static readonly int _19200 = 19200;
        public static readonly int _28800 = 28800;
        public static readonly int _38400 = 38400;
        public static readonly int _51200 = 51200;
        public static readonly int _56000 = 56000;
        public static readonly int _57600 = 57600;
        public static readonly int _64000 = 64000;
        public static readonly int _76800 = 76800;
        public static readonly int _115200 = 115200;
        public static readonly int _128000 = 128000;
        public static readonly int _153600 = 153600;
        public static readonly int _230400 = 230400;
        public static readonly int _250000 = 250000;
        public static readonly int _256000 = 256000;
        public static readonly int _460800 = 460800;
        public static readonly int _500000 = 500000;
        public static readonly int _576000 = 576000;
        public static readonly int _921600 = 921600;
    }

    public class DataBitsSupportedValues
    {
        public static readonly int _5 = 5;
        public static readonly int _6 = 6;
        public static readonly int _7 = 7;
        public static readonly int _8 = 8;
    }

    public class StopBitsSupportedValues
    {
        /// <summary>
        /// Stop bits are strings so the fractional "1.5" can sit beside "1" and "2".
        /// </summary>
        public static readonly string _1 = "1";
        public static readonly string _1_5 = "1.5";
        public static readonly string _2 = "2";
    }

    public class ParitySupportedValues
    {
        public static readonly string Even = "Even";
        public static readonly string Odd = "Odd";
        public static readonly string None = "None";
        public static readonly string Mark = "Mark";
        public static readonly string Space = "Space";
    }

    public class HandshakeSupportedValues
    {
        /// <summary>
        /// None is the only handshake value listed.
        /// </summary>
        public static readonly string None = "None";
    }
}
