/*
 * Runs an external console tool hidden and with fixed arguments, then returns the trimmed lines
 * that follow the first output line starting with "Users logged on locally", up to the next empty
 * line. The list is empty if that heading never appears.
 */
using System;
using System.IO;

namespace Ion.Framework.Helpers
{
    using System.Collections.Generic;
    using System.Diagnostics;

    public class Win32Session
    {
        public static List<string> GetLoggedUser()
        {
            List<string> userList = new List<string>();

            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.UseShellExecute = false;
            processStartInfo.CreateNoWindow = true;
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.Arguments = "-x -l -accepteula";
            processStartInfo.FileName = "psloggedon.exe";

            string consoleMessage = string.Empty;

            using(Process process = Process.Start(processStartInfo))
            {
                //Wait for the stdout to return. Timeout is 5 seconds.
                consoleMessage = process.StandardOutput.ReadToEnd();
                // WaitForExit runs only after ReadToEnd has drained the output pipe, so the child
                // cannot stall on a full buffer while this side waits for it.
                process.WaitForExit(5000);   
            }

            StringReader reader = new StringReader(consoleMessage);

            String line = reader.ReadLine();

            // Both null (end of output) and an empty line stop the scan, so a blank line before
            // the heading ends it with no users.
            while (!String.IsNullOrEmpty(line))
            {
                if (line.StartsWith("Users logged on locally"))
                {
                    line = reader.ReadLine();

                    while(!string.IsNullOrEmpty(line))
                    {
                        userList.Add(line.Trim());
                        line = reader.ReadLine();
                    }
                    break;
                }
                line = reader.ReadLine();
            }
            return userList;
        }
    }
}
