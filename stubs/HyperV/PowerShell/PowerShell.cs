// Plain stand-in for powershell.exe with the Hyper-V and network cmdlets of a Windows host, which
// these machines lack: Ion.Services.Extensions' HyperVHelper starts "powershell.exe" with a script
// (-EncodedCommand, Base64 of UTF-16LE), and Mono finds this program by that name in the agent's
// working folder, the folder of the assemblies. It does the work of the cmdlets the script names,
// on this machine and on the host's switches it shares with the HyperV stand-in
// (HyperV.VirtualSwitches): Convert-VHD copies the source disk to the destination (the disk format
// is not converted), New-VMSwitch makes an external switch on each wired hardware adapter that no
// switch holds (Get-NetAdapter), Get-VMSwitch writes the external switches' names, one a line. A
// failure is written to the error stream with exit code 1, as the scripts do.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using HyperV;

namespace PowerShell
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                int index = Array.FindIndex(args, arg => string.Equals(arg, "-EncodedCommand", StringComparison.OrdinalIgnoreCase));
                string script = Encoding.Unicode.GetString(Convert.FromBase64String(args[index + 1].Trim('"')));

                Match convert = Regex.Match(script, @"Convert-VHD -Path '((?:[^']|'')*)' -DestinationPath '((?:[^']|'')*)'");
                if (convert.Success)
                {
                    string source = convert.Groups[1].Value.Replace("''", "'");
                    string destination = convert.Groups[2].Value.Replace("''", "'");
                    if (!File.Exists(source))
                    {
                        throw new FileNotFoundException($"The source VHDX file '{source}' does not exist.");
                    }
                    File.Copy(source, destination, true);
                }
                else if (script.Contains("New-VMSwitch"))
                {
                    string[] used = VirtualSwitches.Get().Select(vmSwitch => vmSwitch.NetAdapterInterfaceDescription).ToArray();
                    foreach (string adapter in WiredHardwareAdapters().Where(adapter => !used.Contains(adapter)))
                    {
                        VirtualSwitches.AddExternal(adapter, adapter);
                    }
                }
                else if (script.Contains("Get-VMSwitch"))
                {
                    foreach (VirtualSwitch vmSwitch in VirtualSwitches.Get().Where(vmSwitch => vmSwitch.SwitchType == "External"))
                    {
                        Console.WriteLine(vmSwitch.Name);
                    }
                }
                else
                {
                    throw new NotSupportedException("The script runs no cmdlet this stand-in does.");
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Script failed. Error: " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// This machine's Ethernet (802.3) adapters with a device behind them, by name (Linux
        /// gives no other description).
        /// </summary>
        private static string[] WiredHardwareAdapters()
        {
            const string root = "/sys/class/net";
            if (!Directory.Exists(root))
            {
                return new string[0];
            }
            return Directory.GetDirectories(root)
                .Where(adapter => Directory.Exists(Path.Combine(adapter, "device")) && !Directory.Exists(Path.Combine(adapter, "wireless")) &&
                    File.Exists(Path.Combine(adapter, "type")) && File.ReadAllText(Path.Combine(adapter, "type")).Trim() == "1")
                .Select(Path.GetFileName)
                .ToArray();
        }
    }
}
