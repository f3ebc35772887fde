/*
 * Reads and edits Windows boot configuration by running bcdedit.exe. Every public method first
 * calls ExecuteBCDCommand, which clears the static s_OutputCommand buffer and refills it line by
 * line from the process output. The readers then scan that text for "Windows Boot Loader" or
 * "Windows Boot Manager" section headers, returning String.Empty when bcdedit could not be run and
 * null when nothing matched. ActivateAllCores and DeactivateCores delete or set the numproc value
 * of an entry named by a validated identifier.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Ion.Framework.Helpers
{
    public class BcdHelper
    {
        /// <summary>
        /// Holds the output of the most recent bcdedit run only; each run overwrites it.
        /// </summary>
        static private StringWriter s_OutputCommand = new StringWriter();
        
        /// <summary>
        /// Returns the identifier of the first boot loader section whose description equals
        /// entryName, ignoring case. For example, a section with "identifier {current}" and
        /// "description Windows 10" yields "{current}" for "windows 10".
        /// </summary>
        public static String GetBCDId(String entryName)
        {
            if (!ExecuteBCDCommand("/enum all /v"))
            {
                return String.Empty;
            }

            using (StringReader reader = new StringReader(s_OutputCommand.ToString()))
            {
                String line = reader.ReadLine();
                while (line != null)
                {
                    const String WINDOWS_BOOT_LOADER = "Windows Boot Loader";
                    if (line.StartsWith(WINDOWS_BOOT_LOADER))
                    {
                        line = reader.ReadLine();
                        String id = null;
                        String name = null;
                        // This scan ends only when both keys have been seen or the text ends, not
                        // at the blank line between sections.
                        while (line != null)
                        {
                            const String IDENTIFIER_KEY = "identifier";
                            const String DESCRIPTION_KEY = "description";
                            if (line.StartsWith(IDENTIFIER_KEY))
                            {
                                // Skipping the key plus one character and trimming turns
                                // "identifier              {current}" into "{current}".
                                id = line.Substring(IDENTIFIER_KEY.Length + 1).Trim();
                            }
                            else if (line.StartsWith(DESCRIPTION_KEY))
                            {
                                name = line.Substring(DESCRIPTION_KEY.Length + 1).Trim();
                            }

                            if ((id != null) && (name != null))
                            {
                                if (String.Compare(name, entryName, true) != 0)
                                {
                                    // On a mismatch the outer loop resumes looking for the next
                                    // loader header.
                                    break;
                                }

                                return id;
                            }

                            line = reader.ReadLine();
                        }
                    }
                    line = reader.ReadLine();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first line in the boot manager section that starts with name; the section
        /// ends at a blank line. A value spread over indented continuation lines is joined with
        /// Environment.NewLine, so "displayorder {a}" followed by an indented "{b}" gives "{a}", a
        /// newline and "{b}".
        /// </summary>
        public static String GetWindowsBootManagerValue(String name)
        {
            if (!ExecuteBCDCommand("/enum all /v"))
            {
                return String.Empty;
            }

            using (StringReader reader = new StringReader(s_OutputCommand.ToString()))
            {
                String line = reader.ReadLine();
                while (line != null)
                {
                    const String WINDOWS_BOOT_MNG = "Windows Boot Manager";
                    if (line.StartsWith(WINDOWS_BOOT_MNG))
                    {
                        line = reader.ReadLine();
                        String value = null;
                        while (line != null)
                        {
                            if (String.IsNullOrWhiteSpace(line))
                            {
                                break;
                            }

                            // This is a prefix match, so a name that begins another key also
                            // matches that key.
                            if (line.StartsWith(name))
                            {
                                value = line.Substring(name.Length + 1).Trim();

                                // Reading ahead consumes the line after the value; the method
                                // returns right after this loop, so that line is not needed.
                                while (true)
                                {
                                    line = reader.ReadLine();
                                    // Continuation lines of a multi-line value start with a space
                                    if (String.IsNullOrEmpty(line) || line[0] != ' ')
                                    {
                                        // Just another key => value in the file
                                        break;
                                    }

                                    value += Environment.NewLine;

                                    value += (line.Trim());
                                }
                            }

                            if (value != null)
                            {
                                return value;
                            }

                            line = reader.ReadLine();
                        }
                    }

                    line = reader.ReadLine();
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the boot loader section whose identifier equals id, ignoring case, then returns
        /// the first later line in that section that starts with key, trimmed. It returns null when
        /// the section ends at a blank line without that key. Unlike the boot manager reader,
        /// continuation lines are not joined.
        /// </summary>
        public static String GetWindowsBootLoaderValue(String id, String key)
        {
            if (!ExecuteBCDCommand("/enum all /v"))
            {
                return String.Empty;
            }

            using (StringReader reader = new StringReader(s_OutputCommand.ToString()))
            {
                String line = reader.ReadLine();
                while (line != null)
                {
                    const String WINDOWS_BOOT_LOADER = "Windows Boot Loader";
                    if (line.StartsWith(WINDOWS_BOOT_LOADER))
                    {
                        line = reader.ReadLine();
                        String currentId = null;
                        while (line != null)
                        {
                            const String IDENTIFIER_KEY = "identifier";
                            if (line.StartsWith(IDENTIFIER_KEY))
                            {
                                currentId = line.Substring(IDENTIFIER_KEY.Length + 1).Trim();

                                if (!String.IsNullOrEmpty(currentId) && (String.Compare(currentId, id, true) == 0))
                                {
                                    line = reader.ReadLine();
                                    String value = null;
                                    while (line != null)
                                    {
                                        if (String.IsNullOrWhiteSpace(line))
                                        {
                                            return null;
                                        }

                                        if (line.StartsWith(key))
                                        {
                                            value = line.Substring(key.Length + 1).Trim();
                                        }

                                        if (value != null)
                                        {
                                            return value;
                                        }

                                        line = reader.ReadLine();
                                    }
                                }
                            }

                            line = reader.ReadLine();
                        }
                    }

                    line = reader.ReadLine();
                }
            }
            return null;
        }

        /// <summary>
        /// Deleting numproc removes the processor-count limit from the entry; an identifier that
        /// fails validation gives false without running bcdedit.
        /// </summary>
        public static Boolean ActivateAllCores(String id)
        {
            if (!IsValidIdentifier(id))
            {
                return false;
            }

            return ExecuteBCDCommand("/deletevalue " + id + " numproc");
        }

        /// <summary>
        /// Counts below 1 are rejected. For example, id "{current}" with 2 runs "/set {current}
        /// numproc 2".
        /// </summary>
        public static Boolean DeactivateCores(String id, Int32 numberOfCores)
        {
            if (numberOfCores < 1)
            {
                return false;
            }

            if (!IsValidIdentifier(id))
            {
                return false;
            }

            return ExecuteBCDCommand(String.Format("/set {0} numproc {1}", id, numberOfCores));
        }

        /// <summary>
        /// Accepts only letters, digits and hyphens inside braces, such as "{current}", so nothing
        /// else can be appended to the bcdedit arguments.
        /// </summary>
        private static Boolean IsValidIdentifier(String id)
        {
            return !String.IsNullOrEmpty(id) && Regex.IsMatch(id, @"^\{[A-Za-z0-9\-]+\}$");
        }

        private static void OutputExited(Object sender, EventArgs e)
        {
        }

        private static void OutputErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Called for each output line on a thread-pool thread; the final call, with null Data at
        /// end of stream, writes an empty line.
        /// </summary>
        private static void OutputDataReceived(Object sender, DataReceivedEventArgs e)
        {
            s_OutputCommand.WriteLine(e.Data);
        }

        private static Boolean ExecuteBCDCommand(String args)
        {
            String cmd64 = "C:\\Windows\\System32\\bcdedit.exe";
            // A 32-bit process on 64-bit Windows is redirected away from System32, so it reaches
            // the 64-bit bcdedit through Sysnative.
            String cmd32 = "C:\\Windows\\Sysnative\\bcdedit.exe";
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = Environment.Is64BitProcess ? cmd64 : cmd32;
                startInfo.Arguments = args;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;

                // Cleared before start so the readers see only this run's output.
                s_OutputCommand.GetStringBuilder().Clear();

                using (Process process = new Process())
                {
                    process.StartInfo = startInfo;
                    process.OutputDataReceived += OutputDataReceived;
                    process.ErrorDataReceived += OutputErrorDataReceived;
                    process.Exited += OutputExited;
                    process.Start();
                    process.BeginErrorReadLine();
                    process.BeginOutputReadLine();

                    // Waits at most 90000 ms; a bcdedit that has not exited by then is killed and
                    // counted as a failure.
                    if (!process.WaitForExit(90000))
                    {
                        process.Kill();
                        return false;
                    }

                    // The parameterless wait also waits until the asynchronous output handlers
                    // have finished, so the buffer is complete before the readers use it.
                    process.WaitForExit();

                    if (process.ExitCode != 0)
                    {
                        return false;
                    }
                }
            }
            catch
            {
                // Any exception, such as bcdedit failing to start, is reported as false.
                return false;
            }
            return true;
        }
    }
}
