/*
 * Runs Hyper-V management steps by building PowerShell scripts and executing each one in a
 * separate powershell.exe process. The public methods convert a VHDX into a fixed-size copy,
 * create external virtual switches on free wired adapters, and list the names of external
 * switches. Each sends its script through ExecutePowerShellScriptAsync, which returns standard
 * output when the exit code is 0 and otherwise throws InvalidOperationException carrying the
 * standard error text. Cancellation kills the child process through KillProcessOnCancellation. No
 * state is kept between calls.
 */
using System;
using System.Collections.Generic;
using Ion.Cloud.Client.Extensions;
using Ion.Framework.Helpers;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace Ion.Services.Extensions
{
    public static class HyperVHelper
    {
        //================================================================================
        /// <summary>
        /// Convert Dynamic VHDX to Static VHDX
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destinationPath"></param>
        /// <param name="cancellationToken"></param>
        //================================================================================
        public static async Task ConvertVHDXToStaticAsync(string sourcePath, string destinationPath, CancellationToken cancellationToken = default)
        {
            // Both paths are placed inside single-quoted PowerShell literals, where a quote is
            // written by doubling it. For example, C:\it's\a.vhdx becomes C:\it''s\a.vhdx, so the
            // quote cannot end the literal early.
            string psSourcePath = sourcePath.Replace("'", "''");
            string psDestinationPath = destinationPath.Replace("'", "''");

            // The script exits with 1 on any failure (missing source, failed delete or failed
            // conversion), which makes the runner throw. An existing destination is removed first
            // so Convert-VHD can write a new file there. The doubled braces are C# escapes for
            // literal PowerShell braces.
            string script = $@"
try {{
   if (-not (Test-Path '{psSourcePath}')) {{
      throw ('The source VHDX file ''{psSourcePath}'' does not exist.')
   }}

   if (Test-Path '{psDestinationPath}') {{
      Remove-Item '{psDestinationPath}' -Force -ErrorAction Stop
   }}

   Convert-VHD -Path '{psSourcePath}' -DestinationPath '{psDestinationPath}' -VHDType Fixed -ErrorAction Stop

   exit 0
}}
catch {{
   Write-Error ""Script failed. Error: $($_.Exception.Message)""
   exit 1
}}
";
            // The script's output is discarded; callers only care whether it succeeds or throws.
            await ExecutePowerShellScriptAsync(script, cancellationToken);
        }

        //================================================================================
        /// <summary>
        /// Ensure External VM Switches on available adapters
        /// </summary>
        /// <param name="cancellationToken"></param>
        //================================================================================
        public static async Task EnsureExternalVMSwitchesAsync(CancellationToken cancellationToken = default)
        {
            // First collects the adapters already bound to a switch. Then each physical wired
            // 802.3 adapter outside that set gets an external switch named after the adapter and
            // shared with the host. A failure on one adapter is written to the error stream and
            // the loop continues. The script still exits with 0, so the runner does not throw and
            // never reads that error text.
            string script = @"
try {
   $usedNics = (Get-VMSwitch | ForEach-Object { $_.NetAdapterInterfaceDescription }) 2>$null
   $availableNics = Get-NetAdapter | Where-Object { $_.HardwareInterface -and $_.MediaType -eq ""802.3"" -and $usedNics -notcontains $_.InterfaceDescription }

   foreach ($nic in $availableNics) {
      try {
         New-VMSwitch -Name $nic.Name -NetAdapterName $nic.Name -AllowManagementOS $true -ErrorAction Stop
      }
      catch {
         Write-Error ""[WARNING] Failed to create a switch on adapter '$($nic.Name)': $($_.Exception.Message)""
      }
   }
   exit 0
}
catch {
   Write-Error ""Error occurred while ensuring external VM switches. Error: $($_.Exception.Message)""
   exit 1
}
";
            // A repeated run finds earlier adapters in $usedNics, so it only adds switches for
            // adapters that have none yet.
            await ExecutePowerShellScriptAsync(script, cancellationToken);
        }

        //================================================================================
        /// <summary>
        /// Get List of External VM Switches
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        //================================================================================
        public static async Task<List<string>> GetExternalVMSwitchesAsync(CancellationToken cancellationToken = default)
        {
            var switches = new List<string>();

            // Writes one external switch name per line to standard output. -ErrorAction Stop turns
            // a Get-VMSwitch error into a terminating one, so the pipeline does not carry on with
            // partial output.
            string script = "Get-VMSwitch -ErrorAction Stop | Where-Object { $_.SwitchType -eq 'External' } | ForEach-Object { $_.Name }";

            string result = await ExecutePowerShellScriptAsync(script, cancellationToken);

            // For output "Ext1\r\nExt2\r\n", splitting on Environment.NewLine with empty entries
            // removed gives [Ext1, Ext2]. Empty output yields an empty list.
            string[] lines = result.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string line in lines)
            {
                // Trim drops surrounding whitespace, including any stray carriage return or space
                // left on a line.
                switches.Add(line.Trim());
            }

            return switches;
        }

        //================================================================================
        /// <summary>
        /// Executes a given PowerShell script asynchronously, managing process lifecycle, 
        /// cancellation, and error handling, including capturing standard output and standard error streams.
        /// </summary>
        /// <param name="script">The PowerShell script commands to be executed.</param>
        /// <param name="cancellationToken">A token that can be used to request cancellation of the operation.</param>
        //================================================================================
        private static async Task<string> ExecutePowerShellScriptAsync(
            string script,
            CancellationToken cancellationToken)
        {
            // -EncodedCommand expects Base64 of the script's UTF-16LE bytes, which is what
            // Encoding.Unicode produces. Encoding the script this way avoids escaping its quotes
            // and newlines on the command line.
            string encoded = Convert.ToBase64String(Encoding.Unicode.GetBytes(script));

            using (var process = new Process())
            {
                // Redirecting both output streams requires UseShellExecute to be false. No window
                // or profile is loaded, and the execution policy is bypassed for this one process
                // only.
                process.StartInfo = new ProcessStartInfo
                {
                    FileName = "powershell.exe",
                    Arguments = $"-NonInteractive -OutputFormat Text -NoProfile -ExecutionPolicy Bypass -EncodedCommand \"{encoded}\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                process.Start();

                // Both reads start right after launch and run while the wait is in progress, so
                // the child never stalls on a full output pipe before it exits.
                Task<string> outputTask = process.StandardOutput.ReadToEndAsync();
                Task<string> errorTask = process.StandardError.ReadToEndAsync();

                // While the registration is active, a cancellation request kills the child.
                // Disposing the registration after the wait stops a later cancellation from
                // touching the process.
                using (cancellationToken.Register(() => KillProcessOnCancellation(process)))
                {
                    // WaitForExit blocks, so it runs on a pool thread. WaitAsync lets a
                    // cancellation end the await at once with OperationCanceledException, which
                    // reaches the caller without the exit code being checked.
                    await Task.Run(() => process.WaitForExit()).WaitAsync(cancellationToken);
                }

                // A nonzero exit code is the failure signal; the scripts here exit with 1 from
                // their catch blocks. The error stream is only awaited in this case.
                if (process.ExitCode != 0)
                {
                    string errorDetails = await errorTask;
                    throw new InvalidOperationException($"PowerShell script failed with exit code {process.ExitCode}. Details: {errorDetails.Trim()}");
                }

                // On success the full standard output is returned, which may be empty.
                return await outputTask;
            }
        }

        //================================================================================
        /// <summary>
        /// Kills the specified process if it has not already exited.
        /// </summary>
        /// <param name="process">The process to terminate.</param>
        //================================================================================
        private static void KillProcessOnCancellation(Process process)
        {
            // Runs inside the cancellation callback. HasExited or Kill can throw if the process
            // ends between the check and the kill, or if it is no longer associated. Swallowing
            // those exceptions keeps the callback from throwing back into
            // CancellationToken.Cancel.
            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                }
            }
            catch
            {
                // Suppress exceptions from killing the process
            }
        }
    }
}
