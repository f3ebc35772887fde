using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;

using Ion.Framework.Core;

namespace Ion.Framework.Helpers
{
	public class LinuxHelper
	{
		/// <summary>
		/// Serialises calls into the native command runner so that only one command runs at a time.
		/// </summary>
		private static object m_ObjectLock = new object();

		/// <summary>
		/// Executes the commandline string on the OS.
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		[DllImport("Ion.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void IonExecuteOsCommand(string command, out IntPtr valueList);

		/// <summary>
		/// Retrieves information on the named network device.
		/// </summary>
		/// <returns></returns>
		[DllImport("Ion.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void IonGetNicInfo(string deviceName, out IntPtr valueList);

		/// <summary>
		/// Executes any system command.  Returns any result as a string.
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		public static string ExecuteLinuxCommand(string command)
		{
			string sResult = string.Empty;
			try
			{
				IntPtr resultStream = IntPtr.Zero;
				lock(m_ObjectLock)
				{
					// The native side allocates the result stream, which must be released after
					// deserialising.
					IonExecuteOsCommand(command, out resultStream);
				}
				// A null result stream means no output, and an empty string is returned.
				if(resultStream == IntPtr.Zero) { return sResult; }
				VariantList vlResult = new VariantList();
			    vlResult.DeserializeFromUnmanaged(resultStream);
			    // Released only after deserialisation has copied the data into managed memory.
			    VariantList.VariantListReleaseStream(resultStream);
				sResult = vlResult[0].String;
			}
			catch (ThreadAbortException) {}
			catch (Exception e)
			{
				Console.WriteLine("Error while running Linux cmd: {0}", e.ToString());
			}
			return sResult;
		}

		/// <summary>
		/// Reads the provided file from the /proc directory.
		/// </summary>
		/// <param name="pid">The process ID.  If this parameter is 0, the file is assumed to be in the /proc directory.</param>
		/// <param name="filename">The name of the file to read.  May be any file in the /proc filesystem.</param>
		/// <returns>The contents of the file, if it exists, otherwise, an empty string.</returns>
		public static string ReadProcessFile(int pid, string filename)
		{
			try
			{
				// A pid of zero or below reads directly under /proc instead of a process
				// directory.
				if (pid > 0)
				{
					using (StreamReader reader = new StreamReader("/proc/"+pid+"/"+filename))
					{
						return reader.ReadToEnd();
					}
				}
				using (StreamReader reader = new StreamReader("/proc/"+filename))
				{
					return reader.ReadToEnd();
				}
			}
			catch {}
			return string.Empty;
		}

		/// <summary>
		/// Checks that the hostname is at most 63 characters long, starts and ends with a letter
		/// or digit and otherwise contains only letters, digits, hyphens, underscores and dots.
		/// </summary>
		/// <param name="hostname"></param>
		/// <returns></returns>
		public static bool ValidateHostName(string hostname)
		{
			// A null hostname or one longer than 63 characters is rejected before the pattern
			// runs.
			if(hostname == null || hostname.Length > 63)
			{
				return false;
			}

			// The pattern needs a first character, at least one middle character and a last
			// character, so names shorter than three characters fail.
			return Regex.IsMatch(hostname, @"(^[A-Za-z0-9])[\-A-Za-z0-9_\.-]+[A-Za-z0-9]$");
		}
	}
}
