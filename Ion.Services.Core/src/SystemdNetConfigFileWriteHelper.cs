/*
 * Builds the text of a systemd-networkd style network file from the properties set on the
 * instance. A caller fills in the properties and then calls GenerateFile, which reads them in one
 * pass and returns the whole file as a string. IsDhcp decides whether static address lines appear.
 * The three DHCP flags decide whether static DNS and domain lines are written, and what the [DHCP]
 * section says.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace Ion.Services.Core
{
    public class SystemdNetConfigFileWriteHelper
    {
        public string IfName
        {
            get;
            set;
        }

        public bool IsDhcp
        {
            get;
            set;
        }

        public string IpAddr
        {
            get;
            set;
        }

        public string Gateway
        {
            get;
            set;
        }

        public bool IsDnsDhcp
        {
            get;
            set;
        }

        public List<string> Dns
        {
            get;
            set;
        }

        public bool IsDomainsDhcp
        {
            get;
            set;
        }

        public List<string> Domains
        {
            get;
            set;
        }

        public bool IsNtpDhcp
        {
            get;
            set;
        }

        public string GenerateFile()
        {
            StringBuilder fileContents = new StringBuilder();
            fileContents.AppendLine("[Match]");
            fileContents.AppendLine("Name=" + this.IfName);
            fileContents.AppendLine("[Network]");
            // The [Network] section always opens with DHCP=yes or DHCP=no, whatever the other
            // settings are.
            fileContents.AppendLine("DHCP=" + (this.IsDhcp ? "yes" : "no"));
            // Address and gateway are static settings, so they are written only when DHCP is off.
            // IpAddr is appended as it is, so a null value gives a bare "Address=" line.
            if(!this.IsDhcp)
            {
                fileContents.AppendLine("Address=" + this.IpAddr);
                if (!string.IsNullOrEmpty(this.Gateway) && this.Gateway != "0.0.0.0")
                {
                    fileContents.AppendLine("Gateway=" + this.Gateway);
                }
            }
            // Static DNS servers are written when DHCP is off, or when DHCP is on but DNS is not
            // taken from it. Each non-empty entry gets its own DNS= line.
            if(!this.IsDhcp || !this.IsDnsDhcp)
            {
                if(this.Dns != null)
                {
                    for (int i = 0; i < this.Dns.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(this.Dns[i]))
                        {
                            fileContents.AppendLine("DNS=" + this.Dns[i]);
                        }
                    }
                }
            }
            // Domains are joined onto one space-separated line; for example ["a.com", "", "b.com"]
            // gives "Domains=a.com b.com". A list holding only empty entries still emits
            // "Domains=".
            if (!this.IsDhcp || !this.IsDomainsDhcp)
            {
                if (this.Domains != null)
                {
                    StringBuilder domains = new StringBuilder();
                    for (int i = 0; i < this.Domains.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(this.Domains[i]))
                        {
                            // The space goes only before the second and later kept entries, so
                            // there is no leading or doubled space.
                            if(domains.Length > 0)
                            {
                                domains.Append(" ");
                            }
                            domains.Append(this.Domains[i]);
                        }
                    }
                    fileContents.AppendLine("Domains=" + domains.ToString());
                }
            }
            // The [DHCP] section is added only when DHCP is on, and each Use* line mirrors its
            // flag. IsNtpDhcp is read only here.
            if(this.IsDhcp)
            {
                fileContents.AppendLine("[DHCP]");
                fileContents.AppendLine("UseDNS=" + (this.IsDnsDhcp ? "yes" : "no"));
                fileContents.AppendLine("UseDomains=" + (this.IsDomainsDhcp ? "yes" : "no"));
                fileContents.AppendLine("UseNTP=" + (this.IsNtpDhcp ? "yes" : "no"));
            }
            return fileContents.ToString();
        }
    }
}
