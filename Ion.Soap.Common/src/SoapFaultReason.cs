/*
 * Short fault reasons, written escaped into soapenv:Reason; SoapFaultDetail and
 * SoapDiscoveryFaultDetail hold the long texts under the same names.
 */
namespace Ion.Soap.Common
{
    public class SoapFaultReason
    {
        public static readonly string ActionFailed = "Action failed";
        public static readonly string SenderNotAuthorized = "Sender not Authorized";
        public static readonly string ProfileExists = "Profile token already exists";
        public static readonly string SupportedMatchingRules = "The matching rule specified is not supported.";
    }
}
