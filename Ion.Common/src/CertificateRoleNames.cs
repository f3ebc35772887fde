/*
 * Maps the certificate roles to the lowercase names the web API uses, and back. ToWireValue gives
 * each of the five roles its fixed name. Parse trims its input and first compares it with those
 * names, ignoring case. It then falls back to the enum member names and raises
 * CertManagerException with InvalidRole for anything else.
 */
using System;

namespace Ion.Common
{
    /// <summary>
    /// Names of the certificate roles as the web API sends and receives them.
    /// </summary>
    public static class CertificateRoleNames
    {
        public const string WebServer = "webserver";
        public const string WifiClient = "wificlient";
        public const string WifiRoot = "wifiroot";
        public const string AssetSigning = "assetsigning";
        public const string MilestoneSsl = "milestonessl";

        public static string ToWireValue(CertificateRole role)
        {
            switch (role)
            {
                case CertificateRole.WebServer: return WebServer;
                case CertificateRole.WifiClient: return WifiClient;
                case CertificateRole.WifiRoot: return WifiRoot;
                case CertificateRole.AssetSigning: return AssetSigning;
                case CertificateRole.MilestoneSsl: return MilestoneSsl;
                // Any other value, such as an integer cast to the enum, is refused.
                default: throw new ArgumentOutOfRangeException(nameof(role));
            }
        }

        /// <summary>
        /// Accepts the wire names and the enum member names, without regard to case.
        /// </summary>
        public static CertificateRole Parse(string value)
        {
            // A null value becomes empty, matches no role and ends in the exception.
            string name = (value ?? string.Empty).Trim();
            foreach (CertificateRole role in new[] { CertificateRole.WebServer, CertificateRole.WifiClient, CertificateRole.WifiRoot, CertificateRole.AssetSigning, CertificateRole.MilestoneSsl })
            {
                if (string.Equals(name, ToWireValue(role), StringComparison.OrdinalIgnoreCase)) return role;
            }

            // IsDefined rejects numeric text such as "42", which TryParse turns into an undefined
            // enum value.
            if (Enum.TryParse(name, true, out CertificateRole parsed) && Enum.IsDefined(typeof(CertificateRole), parsed)) return parsed;
            throw new CertManagerException($"Unknown certificate role '{value}'.", CertManagerExceptionReason.InvalidRole);
        }
    }
}
