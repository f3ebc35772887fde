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
		/// Retrieves the traffic counters of the named network device, in the order of EthNicStats
		/// (received octets, unicast and non-unicast packets, discards, errors, unknown protocol,
		/// then the same for sent packets and the output queue length).
		/// </summary>
		[DllImport("Ion.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void IonGetNicStats(string deviceName, ref IntPtr valueList);

		[DllImport("libc", EntryPoint = "open", SetLastError = true)]
		private static extern int LibcOpen(string path, int flags);

		[DllImport("libc", EntryPoint = "ioctl", SetLastError = true)]
		private static extern int LibcIoctl(int fd, UIntPtr request, byte[] data);

		[DllImport("libc", EntryPoint = "close", SetLastError = true)]
		private static extern int LibcClose(int fd);

		private const int O_RDONLY = 0;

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
	
		/// <summary>
		/// Runs the command line with /bin/sh and waits for it. Returns its exit code (-1 when it
		/// cannot be started), with its standard output and error.
		/// </summary>
		public static int ExecuteLinuxCommandEx(string command, ref string stdOut, ref string stdErr)
		{
			try
			{
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("/bin/sh");
				startInfo.Arguments = "-c " + QuoteArgument(command);
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardOutput = true;
				startInfo.RedirectStandardError = true;
				startInfo.CreateNoWindow = true;

				using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(startInfo))
				{
					// Standard error is read on another thread so neither pipe can fill up and
					// block the command.
					System.Threading.Tasks.Task<string> errorTask = process.StandardError.ReadToEndAsync();
					stdOut = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					stdErr = errorTask.Result;
					return process.ExitCode;
				}
			}
			catch (Exception e)
			{
				stdOut = string.Empty;
				stdErr = e.Message;
				return -1;
			}
		}

		/// <summary>
		/// Quotes one argument so that the runtime's command line parsing gives it back unchanged:
		/// quotes are escaped, and so are the backslashes that come before a quote or the end.
		/// </summary>
		private static string QuoteArgument(string argument)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("\"");
			int backslashes = 0;
			foreach (char c in argument)
			{
				if (c == '\\')
				{
					backslashes++;
					continue;
				}
				if (c == '"')
				{
					sb.Append('\\', backslashes * 2 + 1);
				}
				else
				{
					sb.Append('\\', backslashes);
				}
				backslashes = 0;
				sb.Append(c);
			}
			sb.Append('\\', backslashes * 2);
			sb.Append('"');
			return sb.ToString();
		}

		/// <summary>
		/// Returns the device mounted at the longest mount point that contains path (from
		/// /proc/mounts), with its file system type; empty when none is found.
		/// </summary>
		public static string GetDeviceFromMountPoint(string path, ref string fileSystemType)
		{
			string device = string.Empty;
			int longest = -1;
			foreach (string[] mount in ReadMounts())
			{
				string mountPoint = mount[1];
				bool contains = path == mountPoint ||
					path.StartsWith(mountPoint.EndsWith("/") ? mountPoint : mountPoint + "/");
				if (contains && mountPoint.Length > longest)
				{
					longest = mountPoint.Length;
					device = mount[0];
					fileSystemType = mount[2];
				}
			}
			return device;
		}

		/// <summary>
		/// Returns where the device is mounted (from /proc/mounts); empty when it is not.
		/// </summary>
		public static string GetMountPointFromDevice(string device)
		{
			foreach (string[] mount in ReadMounts())
			{
				if (mount[0] == device)
					return mount[1];
			}
			return string.Empty;
		}

		/// <summary>
		/// The device, mount point and type of each line of /proc/mounts; the kernel writes spaces
		/// in names as \040.
		/// </summary>
		private static System.Collections.Generic.List<string[]> ReadMounts()
		{
			System.Collections.Generic.List<string[]> mounts = new System.Collections.Generic.List<string[]>();
			foreach (string line in ReadProcessFile(0, "mounts").Split('\n'))
			{
				string[] fields = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (fields.Length >= 3)
				{
					mounts.Add(new string[] { fields[0].Replace("\\040", " "), fields[1].Replace("\\040", " "), fields[2] });
				}
			}
			return mounts;
		}

		/// <summary>
		/// Opens the device read-only and runs the ioctl request on it with the data buffer, which
		/// the driver reads and fills. Returns the ioctl result (0 on success), -1 when the device
		/// cannot be opened.
		/// </summary>
		public static int ExecuteIoctl(string device, uint request, byte[] data)
		{
			int fd = LibcOpen(device, O_RDONLY);
			if (fd < 0)
			{
				return -1;
			}

			try
			{
				return LibcIoctl(fd, new UIntPtr(request), data);
			}
			finally
			{
				LibcClose(fd);
			}
		}

		/// <summary>
		/// Returns the offset of the system's local time from GMT in minutes, as date +%z gives it
		/// ("+0130" is 90).
		/// </summary>
		public static int GetGMTOffset()
		{
			string offset = ExecuteLinuxCommand("date +%z").Trim();
			int value;
			if (offset.Length == 5 && (offset[0] == '+' || offset[0] == '-') && int.TryParse(offset.Substring(1), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out value))
			{
				int minutes = (value / 100) * 60 + value % 100;
				return offset[0] == '-' ? -minutes : minutes;
			}

			return (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
		}
}
}
