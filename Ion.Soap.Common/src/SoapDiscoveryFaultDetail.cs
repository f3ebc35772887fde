/*
 * Holds a raw d:-prefixed XML detail fragment that SoapException.ToString writes unescaped.
 */
namespace Ion.Soap.Common
{
    public class SoapDiscoveryFaultDetail
    {
        public static readonly string SupportedMatchingRules = "<d:SupportedMatchingRules>http://schemas.xmlsoap.org/ws/2005/04/discovery/rfc3986</d:SupportedMatchingRules>";
    }
}
