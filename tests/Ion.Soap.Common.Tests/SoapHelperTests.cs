/*
 * Checks that a SoapException renders to a fault that SoapHelper.ParseException reads back with
 * its reason and detail intact, that a SOAP 1.2 fault with a subcode parses and renders again, and
 * that malformed XML gives null.
 */
using Ion.Soap.Common;
using Xunit;

namespace Ion.Soap.Common.Tests
{
    public class SoapHelperTests
    {
        [Fact]
        public void ToString_EscapesReasonAndDetailSoTheFaultParsesBack()
        {
            const string reason = "Use http://device/onvif?a=1&b=2";
            // The ampersand and angle brackets here and in the reason would break the fault's XML
            // unless the rendering escapes them.
            const string detail = "Value <0 & >100";
            // The Replace declares the soapenv and ter prefixes on the Fault element, so the
            // fragment parses on its own.
            string fault = new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, reason, detail).ToString()
                .Replace("<soapenv:Fault>", "<soapenv:Fault xmlns:soapenv=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ter=\"http://www.onvif.org/ver10/error\">");

            var ex = SoapHelper.ParseException(fault);

            Assert.NotNull(ex);
            Assert.Equal(reason, ex.Reason);
            // Trim allows whitespace around the parsed detail text.
            Assert.Equal(detail, ex.Detail.Trim());
        }

        [Fact]
        public void ParseException_ReadsSoap12FaultWithSubcode()
        {
            const string fault =
                "<s:Fault xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ter=\"http://www.onvif.org/ver10/error\">" +
                "<s:Code><s:Value>s:Sender</s:Value><s:Subcode><s:Value>ter:NotAuthorized</s:Value></s:Subcode></s:Code>" +
                "<s:Reason><s:Text xml:lang=\"en\">Sender not authorized</s:Text></s:Reason></s:Fault>";

            var ex = SoapHelper.ParseException(fault);

            Assert.NotNull(ex);
            var rendered = ex.ToString();
            // The fault uses the s prefix, so the rendered output uses its own soapenv prefix
            // rather than the parsed one.
            Assert.Contains("soapenv:Sender", rendered);
            Assert.Contains("ter:NotAuthorized", rendered);
            Assert.Contains("Sender not authorized", rendered);
        }

        [Fact]
        public void ParseException_ReturnsNullForMalformedXml()
        {
            Assert.Null(SoapHelper.ParseException("<s:Fault"));
        }
    }
}
