/*
 * Builds the [Time] section of a systemd timesyncd style configuration from the NTP settings.
 * GenerateFile always writes exactly one NTP= line, which is either the configured servers or left
 * blank.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace Ion.Services.Core
{
    public class SystemdNtpConfigFileWriteHelper
    {
        public bool IsNtpDhcp
        {
            get;
            set;
        }

        public List<string> Ntp
        {
            get;
            set;
        }

        public string GenerateFile()
        {
            StringBuilder fileContents = new StringBuilder();
            // Records whether the server line was written, so the blank fallback line is added
            // only once.
            bool comboEventHappened = false;
            fileContents.AppendLine("[Time]");
            // Servers are used only when DHCP-provided NTP is off and a list exists. Non-empty
            // entries are joined with spaces; for example ["a", "", "b"] gives "NTP=a b".
            if (!this.IsNtpDhcp && this.Ntp != null)
            {
                StringBuilder ntp = new StringBuilder();
                for (int i = 0; i < this.Ntp.Count; i++)
                {
                    if (!string.IsNullOrEmpty(this.Ntp[i]))
                    {
                        if (ntp.Length > 0)
                        {
                            ntp.Append(" ");
                        }
                        ntp.Append(this.Ntp[i]);
                    }
                }
                fileContents.AppendLine("NTP=" + ntp);
                comboEventHappened = true;
            }
            if(!comboEventHappened)//Add NTP= (blank line) when no sources, or ignore sources (when dhcp)
            {
                fileContents.AppendLine("NTP=");
            }
            return fileContents.ToString();
        }
    }
}
