using Ion.Soap.Common;
using Xunit;

namespace Ion.Soap.Common.Tests
{
    public class SoapHelperTests
    {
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
