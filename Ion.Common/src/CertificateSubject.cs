/*
 * Holds the six distinguished-name parts exactly as given and builds the name text on demand.
 * ToX500Name always emits the parts in the fixed order C, ST, L, O, OU, CN, whatever order the
 * constructor takes them in. ToString returns that same text.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ion.Common
{
    /// <summary>
    /// Distinguished name of a generated certificate or signing request. Empty parts are left out
    /// of the name.
    /// </summary>
    public sealed class CertificateSubject
    {
        public CertificateSubject(string country, string stateOrProvince, string locality, string organization, string organizationUnit, string commonName)
        {
            Country = country;
            StateOrProvince = stateOrProvince;
            Locality = locality;
            Organization = organization;
            OrganizationUnit = organizationUnit;
            CommonName = commonName;
        }

        public string Country { get; }
        public string StateOrProvince { get; }
        public string Locality { get; }
        public string Organization { get; }
        public string OrganizationUnit { get; }
        public string CommonName { get; }

        /// <summary>
        /// X.500 form, most general part first (C, ST, L, O, OU, CN); values holding separators
        /// are quoted.
        /// </summary>
        public string ToX500Name()
        {
            // The order of this list is the order of the output. Null values are kept here and
            // dropped by the filter below.
            var parts = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("C", Country),
                new KeyValuePair<string, string>("ST", StateOrProvince),
                new KeyValuePair<string, string>("L", Locality),
                new KeyValuePair<string, string>("O", Organization),
                new KeyValuePair<string, string>("OU", OrganizationUnit),
                new KeyValuePair<string, string>("CN", CommonName)
            };

            // Blank or whitespace-only values are skipped and no empty "X=" appears; kept values
            // are trimmed before quoting. For example, Country "US", Organization " North, Lab "
            // and the rest null gives: C=US, O="North, Lab".
            return string.Join(", ", parts
                .Where(part => !string.IsNullOrWhiteSpace(part.Value))
                .Select(part => part.Key + "=" + Quote(part.Value.Trim())));
        }

        public override string ToString() => ToX500Name();

        /// <summary>
        /// Only an embedded double quote is escaped, as \"; the other listed characters stay as
        /// they are inside the quotes. For example, a"b becomes "a\"b".
        /// </summary>
        private static string Quote(string value) =>
            value.IndexOfAny(new[] { ',', '+', '=', '"', '<', '>', '#', ';' }) >= 0
                ? "\"" + value.Replace("\"", "\\\"") + "\""
                : value;
    }
}
