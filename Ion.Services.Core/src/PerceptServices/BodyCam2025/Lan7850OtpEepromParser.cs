using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework.Logging;

namespace Ion.Services.Core.PerceptServices.BodyCam2025
{
    /// <summary>
    /// Reads the identity of a docking station stored in the OTP/EEPROM of its LAN7850 USB-Ethernet
    /// chip, as ReadLan78xxProm.sh leaves it in the lan78xx driver's status file: one
    /// "name=value" (or "name: value") line per field. A field that is absent reads as an empty
    /// string.
    /// </summary>
    internal class Lan7850OtpEepromParser
    {
        private readonly Dictionary<string, string> m_Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Lan7850OtpEepromParser(string dumpFile, ILogger logger)
        {
            try
            {
                foreach (var line in File.ReadAllLines(dumpFile))
                {
                    var separator = line.IndexOfAny(new[] { '=', ':' });
                    if (separator > 0)
                    {
                        m_Fields[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.Log(TraceModule.System, TraceLevel.Warn, "Lan7850 Prom: cannot read {0}: {1}", dumpFile, ex.Message);
            }
        }

        public string GetProdName() => Field("prodName");

        public string GetSerialNumber() => Field("serialNumber");

        public string GetMac() => Field("mac");

        public string GetRevisionNumber() => Field("revision");

        public string GetIonDataVersion() => Field("ionDataVersion");

        public string GetSlotNumber() => Field("slot");

        private string Field(string name)
        {
            string value;
            return m_Fields.TryGetValue(name, out value) ? value : string.Empty;
        }
    }
}
