/*
 * Builds an ONVIF event notification from a pooled builder and parses the result as XML. A source
 * item value containing &, quotes and angle brackets must be escaped, so that the document parses
 * and the SimpleItem's Value attribute reads back unchanged.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Ion.Framework.Helpers;
using Xunit;

namespace Ion.Framework.Tests
{
    public class OnvifEventMessageBuilderTests
    {
        [Fact]
        public void ItemNamesAndValuesWithMarkupCharactersGiveWellFormedXml()
        {
            string message;
            // The using block disposes the builder, so the message text is taken inside it.
            using (OnvifEventMessageBuilder builder = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
            {
                builder.SetTopic("tns1:Device/Trigger/DigitalInput");
                builder.SetTimestamp(new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc));
                builder.AddSourceItem("InputToken", "Front & \"Back\" <Door>");
                builder.AddDataItem("LogicalState", "true");
                message = builder.ToString();
            }

            XNamespace tt = "http://www.onvif.org/ver10/schema";
            XDocument doc = XDocument.Parse(message);
            // SimpleItem is looked up in the ONVIF schema namespace; First throws if no InputToken
            // item is present.
            XElement item = doc.Descendants(tt + "SimpleItem").First(e => (string)e.Attribute("Name") == "InputToken");
            Assert.Equal("Front & \"Back\" <Door>", (string)item.Attribute("Value"));
        }
    }
}
