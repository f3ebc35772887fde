using System;
using System.Management;

namespace Ion.Framework.Helpers
{
	/// <summary>
	/// OSHelper gets the Operating System Windows version.
	/// </summary>
	public class OSHelper
	{
		private static string ms_TempDir;

		/// <summary>
		/// Gets the operating system version.
		/// </summary>
		/// <returns></returns>
		public static Version GetOSVersion()
		{
			// The search is created once per call and is not cached. Each of the family properties
			// below repeats this query.
			ManagementObjectSearcher Searcher = new ManagementObjectSearcher( "SELECT Version FROM Win32_OperatingSystem" );
			foreach ( ManagementObject mgmt in Searcher.Get() )
			{
				// Only the first result is used. A version string with fewer than two parts or
				// with non-numeric parts makes the Version constructor throw.
				return new Version( Convert.ToString( mgmt.GetPropertyValue( "Version" ) ) );
			}

			return new Version( "0.0.0.0" );
		}

		/// <summary>
		/// Gets whether OS is Windows 7 family.
		/// </summary>
		public static bool IsWindows7Family
		{
			get
			{
				Version OSVersion = GetOSVersion();
				// 6.1 is the Windows 7 / Server 2008 R2 line. The check matches only on major and
				// minor, so server editions with the same numbers also count.
				if ( OSVersion.Major == 6 &&
					OSVersion.Minor == 1 )
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets whether OS is Windows 8 family.
		/// </summary>
		public static bool IsWindows8Family
		{
			get
			{
				Version OSVersion = GetOSVersion();
				if ( OSVersion.Major == 6 &&
					OSVersion.Minor == 2 )
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets whether OS is Windows 8 Update family.
		/// </summary>
		public static bool IsWindows8UpdateFamily
		{
			get
			{
				Version OSVersion = GetOSVersion();
				if ( OSVersion.Major == 6 &&
					OSVersion.Minor == 3 )
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets Whether OS is Windows 10 family.
		/// </summary>
		public static bool IsWindows10Family
		{
			get
			{
				Version OSVersion = GetOSVersion();
				if ( OSVersion.Major == 10 &&
					OSVersion.Minor == 0 )
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets last reboot time.
		/// </summary>
		public static DateTime LastBootupTime
		{
			get
			{
				// When the query returns no rows, the current UTC time is returned, which makes
				// the uptime about zero.
				DateTime now = DateTime.UtcNow;

				// Linux has no WMI: the boot time is now less the seconds of /proc/uptime, in the
				// local wall-clock time that Uptime subtracts from.
				if ( Ion.Framework.EnvironmentInfo.IsUnixPlatform() )
				{
					string seconds = System.IO.File.ReadAllText( "/proc/uptime" ).Split( ' ' )[ 0 ];
					return DateTime.Now - TimeSpan.FromSeconds( double.Parse( seconds, System.Globalization.CultureInfo.InvariantCulture ) );
				}

				ManagementObjectSearcher searcher = new ManagementObjectSearcher( "SELECT LastBootUpTime FROM Win32_OperatingSystem" );
				foreach ( ManagementObject mgmt in searcher.Get() )
				{
					// A string that cannot be parsed yields DateTime.MinValue, not an exception.
					now = ParseCIMDateTime( mgmt[ "LastBootUpTime" ].ToString() );
				}

				return now;
			}
		}

		/// <summary>
		/// Gets last reboot system uptime.
		/// </summary>
		public static string Uptime
		{
			get
			{
				TimeSpan uptimeSpan = new TimeSpan();
				DateTime lastBootDate = LastBootupTime;
				// MinValue marks an unparsed boot time and leaves the uptime at zero. The
				// subtraction uses local Now, matching the local wall-clock time parsed from the
				// CIM string, whose UTC offset is dropped.
				if ( lastBootDate != DateTime.MinValue )
				{
					uptimeSpan = DateTime.Now - lastBootDate;
				}
				 
				// For example, an uptime of 1 day 2:03:04 gives "1d 02h 03m 04s". Days are not
				// padded.
				return string.Format( "{0}d {1:00}h {2:00}m {3:00}s",
					   uptimeSpan.Days,
					   uptimeSpan.Hours,
					   uptimeSpan.Minutes,
					   uptimeSpan.Seconds
					   );
			}
		}

		/// <summary>
		/// Gets temporary directoy.
		/// </summary>
		public static string TempDir
		{ 
			get
			{
				// The value is read once and cached for the process. Later changes to TEMP are not
				// seen. Two threads may both fill it on first use, with the same result.
				if ( ms_TempDir == null )
				{
					string tempPath = System.Environment.GetEnvironmentVariable( "TEMP" );
					if ( string.IsNullOrEmpty( tempPath ) )
					{
						tempPath = @"C:\";
					}

					ms_TempDir = tempPath;
				}
				return ms_TempDir;
			}
		}

		/// <summary>
		/// Converts CIM format datatime to System.DateTime.
		/// </summary>
		/// <param name="wmiDate"></param>
		/// <returns></returns>
		static DateTime ParseCIMDateTime( string wmiDate )
		{
			DateTime date = DateTime.MinValue;
			if ( wmiDate != null && wmiDate.IndexOf( '.' ) != -1 )
			{
				// CIM text has the form yyyymmddHHMMSS.ffffff+UUU. Keeping up to 3 digits after
				// the dot gives 18 characters, for example "20240101123045.123", with milliseconds
				// at index 15. A dot within 3 characters of the end throws
				// ArgumentOutOfRangeException.
				string tmpDate = wmiDate.Substring( 0, wmiDate.IndexOf( '.' ) + 4 );
				if ( tmpDate.Length == 18 )
				{
					int year = Convert.ToInt32( tmpDate.Substring( 0, 4 ) );
					int month = Convert.ToInt32( tmpDate.Substring( 4, 2 ) );
					int day = Convert.ToInt32( tmpDate.Substring( 6, 2 ) );
					int hours = Convert.ToInt32( tmpDate.Substring( 8, 2 ) );
					int mins = Convert.ToInt32( tmpDate.Substring( 10, 2 ) );
					int secs = Convert.ToInt32( tmpDate.Substring( 12, 2 ) );
					int msecs = Convert.ToInt32( tmpDate.Substring( 15, 3 ) );

					// Digits that are out of range (for example, month 13) make the DateTime
					// constructor throw.
					date = new DateTime( year, month, day, hours, mins, secs, msecs );
				}
			}
			return date;
		}	
	}
}
