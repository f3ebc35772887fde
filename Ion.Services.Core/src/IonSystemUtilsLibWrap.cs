/*
 * Wraps native calls that read or set the system clock and time zone: SetLocalTime goes through
 * the framework's native library, the rest through Windows kernel32. SystemTime and
 * TimeZoneInformation are laid out sequentially to match the Windows SYSTEMTIME and
 * TIME_ZONE_INFORMATION structures, so their field order and sizes must stay as they are.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Services.Core
{
class IonSystemUtilsLibWrap
{
    [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.I1)]
    public static extern bool IonSystemUtilsSetLocalTime(string value);

    [StructLayout(LayoutKind.Sequential)]
    public struct SystemTime
    {
        public short year;
        public short month;
        public short dayOfWeek;
        public short day;
        public short hour;
        public short minute;
        public short second;
        public short milliseconds;
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern void GetLocalTime(out SystemTime SystemTime);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern void GetSystemTime(out SystemTime SystemTime);

    [DllImport("kernel32.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    private static extern int SetSystemTime(ref SystemTime SystemTime);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
    public struct TimeZoneInformation
        {
            /// <summary>
            /// Bias is in minutes, with UTC equal to local time plus bias; both names are fixed
            /// 32-character buffers marshalled as Unicode.
            /// </summary>
            public int bias;      
            
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string standardName;       
			
            private SystemTime standardDate ;
            
            public int standardBias ; 

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string daylightName ;  
			
			private SystemTime daylightDate ;
            public int daylightBias ;        
        };

    [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
    private static extern int GetTimeZoneInformation(out TimeZoneInformation lpTimeZoneInformation);

    [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
    private static extern bool SetTimeZoneInformation(
            ref TimeZoneInformation lpTimeZoneInformation);

    /// <summary>
    /// Return values of GetTimeZoneInformation; only the daylight one changes the offset computed
    /// below.
    /// </summary>
    public const int TIME_ZONE_ID_UNKNOWN = 0;
    public const int TIME_ZONE_ID_STANDARD = 1;
    public const int TIME_ZONE_ID_DAYLIGHT = 2;


    public static SystemTime GetLocalTime()
    {
        SystemTime st = new SystemTime();
        GetLocalTime(out st);
        return st;
    }

    public static SystemTime GetSystemTime()
    {
        SystemTime st = new SystemTime();
        GetSystemTime(out st);
        return st;
    }

    public static void SetTime(SystemTime sysTime)
    {
       // SetSystemTime interprets the given time as UTC, not local time.
       SetSystemTime(ref sysTime);
    }

    public static void SetTimeZone(TimeZoneInformation tzi)
    {
       SetTimeZoneInformation(ref tzi);
    }

    public static TimeZoneInformation GetTimeZone()
    { 
        TimeZoneInformation tzi = new TimeZoneInformation();
        GetTimeZoneInformation(out tzi);
        return tzi;
    }

    /// <summary>
    /// Returns the offset in minutes
    /// </summary>
    public static int GetCurrentGMTTimeOffset()
    {
        TimeZoneInformation tzi;
        
        // DaylightBias is added only while daylight saving is active, so bias -60 and daylightBias
        // -60 give -120. Following the Windows sign convention, a zone ahead of UTC yields a
        // negative result.
        if (IonSystemUtilsLibWrap.GetTimeZoneInformation(out tzi) == TIME_ZONE_ID_DAYLIGHT)
        {
            return tzi.bias + tzi.daylightBias;
        }
        else
        {
            return tzi.bias;
        }
    }
}
}
