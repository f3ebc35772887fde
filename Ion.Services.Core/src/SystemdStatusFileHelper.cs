/*
 * Looks up one value in a text status file made of parameter-prefixed lines. The file is read in
 * full, and every line is checked against the parameter. A missing path or a missing file is
 * logged and yields null.
 */
using System;
using System.IO;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    public static class SystemdStatusFileHelper
    {
        public static readonly char[] SEPARATOR = { ' ' };

        public static string GetStatus(string file, string parameter)
        {
            // The value stays null when the path is empty, when the file is absent, or when no
            // line matches.
            string value = null;
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                string[] info = File.ReadAllLines(file);
                for (int i = 0; i < info.Length; i++)
                {
                    // The check is a prefix match, so a parameter of "IP" also matches a line
                    // starting "IPV6". The loop does not stop at a hit, so the last matching line
                    // wins.
                    if (info[i].StartsWith(parameter))
                    {
                        // The skip covers the parameter plus one separator character; for example
                        // the line "STATE=up" with the parameter "STATE" gives "up".
                        value = info[i].Substring(parameter.Length + 1);
                    }
                }
            }
            else if (String.IsNullOrEmpty(file))
            {
                IonLogger.GetInstance().Log(TraceModule.IONSERVICE, TraceLevel.TRC_DEBUG, "SystemdStatusFileHelper::GetStatus - no file path was provided for {0}.", parameter);
            }
            else //File doesn't exist
            {
                IonLogger.GetInstance().Log(TraceModule.IONSERVICE, TraceLevel.TRC_ERROR, "SystemdStatusFileHelper::GetStatus - the file {0} was not found.", file);
            }
            return value;
        }
    }
}
